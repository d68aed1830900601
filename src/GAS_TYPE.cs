/// <summary>
/// Three gas kinds, declared in order BLACK, POISON and FIRE.
/// </summary>
public enum GAS_TYPE {
	BLACK,
	POISON,
	FIRE
}
