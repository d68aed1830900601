/// <summary>
/// Typed pool of FinalEnemyBoss2PartGun objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartGun : FlxTypedGroup<FinalEnemyBoss2PartGun>
{
}
