/// <summary>
/// Typed pool of ZepelinBossMissile objects.
/// </summary>
public class FlxTypedGroupZepelinBossMissile : FlxTypedGroup<ZepelinBossMissile>
{
}
