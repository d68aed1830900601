/// <summary>
/// Typed pool of ZepelinBig objects, the ones the game calls Boss3.
/// </summary>
public class FlxTypedGroupBoss3 : FlxTypedGroup<ZepelinBig>
{
}
