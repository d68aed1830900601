using Flixel;

/// <summary>
/// Typed pool of FadeText objects.
/// </summary>
public class FlxTypedGroupFadeText : FlxTypedGroup<FadeText>
{
}
