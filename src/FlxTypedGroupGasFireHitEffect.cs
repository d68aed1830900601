/// <summary>
/// Non-generic pool type holding GasFireHitEffect instances for GasFireHitEffect.group.
/// </summary>
public class FlxTypedGroupGasFireHitEffect : FlxTypedGroup<GasFireHitEffect>
{
}
