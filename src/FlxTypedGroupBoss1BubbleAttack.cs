/// <summary>
/// Typed pool of Boss1BubbleAttack objects.
/// </summary>
public class FlxTypedGroupBoss1BubbleAttack : FlxTypedGroup<Boss1BubbleAttack>
{
}
