/// <summary>
/// Same four kinds as PROGRESS_TYPE but ordered differently, so numeric values differ.
/// </summary>
public enum UNLOCK_TYPE {
    Trophy,
    Star,
    Crown,
    Key
}
