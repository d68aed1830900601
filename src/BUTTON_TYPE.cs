/// <summary>
/// Three button kinds, in order Mission, Survival and Gate.
/// </summary>
public enum BUTTON_TYPE {
	Mission,
	Survival,
	Gate
}
