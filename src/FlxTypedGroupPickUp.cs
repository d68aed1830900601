/// <summary>
/// Typed pool of PickUp objects.
/// </summary>
public class FlxTypedGroupPickUp : FlxTypedGroup<PickUp>
{
}
