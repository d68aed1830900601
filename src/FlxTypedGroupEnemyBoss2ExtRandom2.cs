/// <summary>
/// Typed group for EnemyBoss2ExtRandom2, created by that class's CreateGroup.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtRandom2 : FlxTypedGroup<EnemyBoss2ExtRandom2>
{
	public FlxTypedGroupEnemyBoss2ExtRandom2()
	{
	}
}
