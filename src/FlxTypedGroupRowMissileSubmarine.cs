/// <summary>
/// Typed pool of RowMissileSubmarine objects.
/// </summary>
public class FlxTypedGroupRowMissileSubmarine : FlxTypedGroup<RowMissileSubmarine>
{
}
