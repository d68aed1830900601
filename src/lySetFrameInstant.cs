/// <summary>
/// A MonoBehaviour subclass with no members of its own.
/// </summary>
public class lySetFrameInstant : UnityEngine.MonoBehaviour {
}
