/// <summary>
/// Typed pool of Boss1BubbleShield objects.
/// </summary>
public class FlxTypedGroupBoss1BubbleShield : FlxTypedGroup<Boss1BubbleShield>
{
}
