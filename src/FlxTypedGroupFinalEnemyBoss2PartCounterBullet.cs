/// <summary>
/// Typed pool of FinalEnemyBoss2PartCounterBullet objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartCounterBullet : FlxTypedGroup<FinalEnemyBoss2PartCounterBullet>
{
}
