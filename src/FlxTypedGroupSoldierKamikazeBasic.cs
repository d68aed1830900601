/// <summary>
/// Typed pool of SoldierKamikazeBasic objects.
/// </summary>
public class FlxTypedGroupSoldierKamikazeBasic : FlxTypedGroup<SoldierKamikazeBasic>
{
}
