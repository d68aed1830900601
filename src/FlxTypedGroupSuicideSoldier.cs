/// <summary>
/// Typed pool of SuicideSoldier objects.
/// </summary>
public class FlxTypedGroupSuicideSoldier : FlxTypedGroup<SuicideSoldier>
{
}
