/// <summary>
/// Typed pool of Ammo objects.
/// </summary>
public class FlxTypedGroupAmmo : FlxTypedGroup<Ammo>
{
}
