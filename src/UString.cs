/// <summary>
/// String helpers.
/// </summary>
public class UString
{
	private static string[] nameStarts = { "Red", "Iron", "Sky", "Storm", "Night", "Steel", "Dust", "Ghost", "Thunder", "Rapid" };
	private static string[] nameEnds = { "Hawk", "Rotor", "Falcon", "Blade", "Viper", "Wolf", "Eagle", "Hornet", "Raven", "Fox" };

	/// <summary>
	/// Whole seconds as hours:minutes:seconds, e.g. 3725.4 gives "1:02:05".
	/// </summary>
	public static string formatSecondsToHMS(float seconds)
	{
		int total = (int)seconds;
		return (total / 3600) + ":" + (total / 60 % 60).ToString("00") + ":" + (total % 60).ToString("00");
	}

	/// <summary>
	/// A made-up player name from two random parts, e.g. "StormFalcon".
	/// </summary>
	public static string GetRandomNameCombo()
	{
		return PH.choose(nameStarts) + PH.choose(nameEnds);
	}
}
