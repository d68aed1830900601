/// <summary>
/// Typed pool of ZepelinMissile objects.
/// </summary>
public class FlxTypedGroupZepelinMissile : FlxTypedGroup<ZepelinMissile>
{
}
