/// <summary>
/// Typed pool of MissileSubmarine objects, the ones the game calls HomingMissileSubmarine.
/// </summary>
public class FlxTypedGroupHomingMissileSubmarine : FlxTypedGroup<MissileSubmarine>
{
}
