/// <summary>
/// Typed pool of EnemyBoss2PartShield objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartShield : FlxTypedGroup<EnemyBoss2PartShield>
{
}
