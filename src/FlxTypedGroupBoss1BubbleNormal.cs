/// <summary>
/// Typed pool of Boss1BubbleNormal objects.
/// </summary>
public class FlxTypedGroupBoss1BubbleNormal : FlxTypedGroup<Boss1BubbleNormal>
{
}
