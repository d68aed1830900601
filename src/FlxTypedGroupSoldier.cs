/// <summary>
/// Typed pool of Soldier objects.
/// </summary>
public class FlxTypedGroupSoldier : FlxTypedGroup<Soldier>
{
}
