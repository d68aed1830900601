/// <summary>
/// Typed pool of SmallPoisonGas objects.
/// </summary>
public class FlxTypedGroupSmallPoisonGas : FlxTypedGroup<SmallPoisonGas>
{
}
