/// <summary>
/// Typed group of EnemyBoss2ExtRandom3 instances, set up by CreateGroup there.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtRandom3 : FlxTypedGroup<EnemyBoss2ExtRandom3>
{
	public FlxTypedGroupEnemyBoss2ExtRandom3()
	{
	}
}
