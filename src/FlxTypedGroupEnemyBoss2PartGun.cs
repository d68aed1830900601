/// <summary>
/// Typed pool of EnemyBoss2PartGun objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartGun : FlxTypedGroup<EnemyBoss2PartGun>
{
}
