/// <summary>
/// Typed pool of WeaponBox objects.
/// </summary>
public class FlxTypedGroupWeaponBox : FlxTypedGroup<WeaponBox>
{
}
