/// <summary>
/// Typed group for EnemyBoss2ExtRandom4 instances, filled through its CreateGroup.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtRandom4 : FlxTypedGroup<EnemyBoss2ExtRandom4>
{
	public FlxTypedGroupEnemyBoss2ExtRandom4()
	{
	}
}
