/// <summary>
/// Language ids, numbered like the Const.LANGUAGE_* values.
/// </summary>
public class TextHandler
{
	public enum Language
	{
		ENGLISH = 0,
		SPANISH = 1,
		GERMAN = 2,
		RUSSIAN = 3,
		FRENCH = 4,
		CHINESE = 5,
		JAPANESE = 6,
	}
}
