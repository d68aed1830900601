/// <summary>
/// Typed pool of EnemyBoss2PartCounterStar objects.
/// </summary>
public class FlxTypedGroupEnemyBoss2PartCounterStar : FlxTypedGroup<EnemyBoss2PartCounterStar>
{
}
