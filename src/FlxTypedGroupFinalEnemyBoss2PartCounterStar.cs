/// <summary>
/// Typed pool of FinalEnemyBoss2PartCounterStar objects.
/// </summary>
public class FlxTypedGroupFinalEnemyBoss2PartCounterStar : FlxTypedGroup<FinalEnemyBoss2PartCounterStar>
{
}
