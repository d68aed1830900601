/// <summary>
/// Typed group holding EnemyBoss2ExtGuns instances, built by its CreateGroup.
/// </summary>
public class FlxTypedGroupEnemyBoss2ExtGuns : FlxTypedGroup<EnemyBoss2ExtGuns>
{
	public FlxTypedGroupEnemyBoss2ExtGuns()
	{
	}
}
