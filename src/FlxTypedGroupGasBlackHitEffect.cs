/// <summary>
/// Non-generic pool type holding GasBlackHitEffect instances for GasBlackHitEffect.group.
/// </summary>
public class FlxTypedGroupGasBlackHitEffect : FlxTypedGroup<GasBlackHitEffect>
{
}
