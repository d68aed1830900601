/// <summary>
/// Typed pool of GasBlack objects, the ones the game calls ShieldGas.
/// </summary>
public class FlxTypedGroupShieldGas : FlxTypedGroup<GasBlack>
{
}
