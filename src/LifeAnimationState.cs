/// <summary>
/// Internal three-state life animation flag: none, gaining or losing; default NONE.
/// </summary>
internal enum LifeAnimationState {
    NONE,
    GAINING,
    LOSING
}
