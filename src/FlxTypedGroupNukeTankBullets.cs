/// <summary>
/// Typed pool of NukeTankBullets objects.
/// </summary>
public class FlxTypedGroupNukeTankBullets : FlxTypedGroup<NukeTankBullets>
{
}
