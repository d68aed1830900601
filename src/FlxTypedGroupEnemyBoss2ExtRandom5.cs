/// <summary>
/// Typed group of EnemyBoss2ExtRandom5 instances, made by its CreateGroup.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtRandom5 : FlxTypedGroup<EnemyBoss2ExtRandom5>
{
	public FlxTypedGroupEnemyBoss2ExtRandom5()
	{
	}
}
