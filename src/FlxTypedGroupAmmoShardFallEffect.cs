/// <summary>
/// A concrete, non-generic FlxTypedGroup type that holds AmmoShardFallEffect objects.
/// </summary>
public class FlxTypedGroupAmmoShardFallEffect : FlxTypedGroup<AmmoShardFallEffect>
{
}
