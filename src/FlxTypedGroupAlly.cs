/// <summary>
/// Typed pool of Ally objects.
/// </summary>
public class FlxTypedGroupAlly : FlxTypedGroup<Ally>
{
}
