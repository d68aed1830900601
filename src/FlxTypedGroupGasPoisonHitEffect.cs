/// <summary>
/// Non-generic pool type holding GasPoisonHitEffect instances for GasPoisonHitEffect.group.
/// </summary>
public class FlxTypedGroupGasPoisonHitEffect : FlxTypedGroup<GasPoisonHitEffect>
{
}
