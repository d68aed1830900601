/// <summary>
/// Typed pool of GasPoison objects, the ones the game calls PoisonGas.
/// </summary>
public class FlxTypedGroupPoisonGas : FlxTypedGroup<GasPoison>
{
}
