/// <summary>
/// Typed pool of MissileSubmarineMissile objects.
/// </summary>
public class FlxTypedGroupMissileSubmarineMissile : FlxTypedGroup<MissileSubmarineMissile>
{
}
