/// <summary>
/// Typed pool of GasPoison objects, the ones the game calls GasBullet.
/// </summary>
public class FlxTypedGroupGasBullet : FlxTypedGroup<GasPoison>
{
}
