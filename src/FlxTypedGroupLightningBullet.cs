/// <summary>
/// Typed pool of LightningBullet objects.
/// </summary>
public class FlxTypedGroupLightningBullet : FlxTypedGroup<LightningBullet>
{
}
