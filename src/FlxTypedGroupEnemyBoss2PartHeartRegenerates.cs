/// <summary>
/// Typed pool of EnemyBoss2PartHeartRegenerates objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartHeartRegenerates : FlxTypedGroup<EnemyBoss2PartHeartRegenerates>
{
}
