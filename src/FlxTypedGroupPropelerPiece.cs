/// <summary>
/// Typed pool of PropelerPiece objects.
/// </summary>
public class FlxTypedGroupPropelerPiece : FlxTypedGroup<PropelerPiece>
{
}
