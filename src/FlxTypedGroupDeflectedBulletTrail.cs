/// <summary>
/// Typed pool of DeflectedBulletTrail objects.
/// </summary>
public class FlxTypedGroupDeflectedBulletTrail : FlxTypedGroup<DeflectedBulletTrail>
{
}
