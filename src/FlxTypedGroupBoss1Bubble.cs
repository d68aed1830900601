/// <summary>
/// Typed pool of Boss1Bubble objects.
/// </summary>
public class FlxTypedGroupBoss1Bubble : FlxTypedGroup<Boss1Bubble>
{
}
