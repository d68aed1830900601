/// <summary>
/// Typed pool of PropelerPieceDeflected objects.
/// </summary>
public class FlxTypedGroupPropelerPieceDeflected : FlxTypedGroup<PropelerPieceDeflected>
{
}
