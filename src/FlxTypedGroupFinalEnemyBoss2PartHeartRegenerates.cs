/// <summary>
/// Typed pool of FinalEnemyBoss2PartHeartRegenerates objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartHeartRegenerates : FlxTypedGroup<FinalEnemyBoss2PartHeartRegenerates>
{
}
