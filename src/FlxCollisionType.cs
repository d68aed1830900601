/// <summary>
/// Collision target kinds, backed by int, with NONE as zero.
/// </summary>
public enum FlxCollisionType : int {
	NONE,
	OBJECT,
	GROUP,
	TILEMAP,
	SPRITEGROUP
}
