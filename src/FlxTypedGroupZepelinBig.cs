/// <summary>
/// Typed pool of ZepelinBig objects.
/// </summary>
public class FlxTypedGroupZepelinBig : FlxTypedGroup<ZepelinBig>
{
}
