/// <summary>
/// Typed pool of FlxSprite objects.
/// </summary>
public class FlxTypedGroupFlxSprite : FlxTypedGroup<FlxSprite>
{
}
