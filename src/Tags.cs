/// <summary>
/// Tags that objects carry in FlxBasic.tag (and Enemy.deathType) to tell what hit what.
/// </summary>
public class Tags
{
	public static string PLAYER = "PLAYER";
	public static string PROPELER = "PROPELER";
	public static string EXPLOSION = "EXPLOSION";
	public static string MISSILE = "MISSILE";
	public static string SHOTGUN = "SHOTGUN";
	public static string MINIGUN_BULLET = "MINIGUN_BULLET";
	public static string TESLA_LIGHTNING = "TESLA_LIGHTNING";
	public static string STARTENDNUKEEXPLOSION = "STARTENDNUKEEXPLOSION";

	/// <summary>
	/// recycleFromThis type for members that are made from the text prefab.
	/// </summary>
	public static int CREATE_TEXT = 1;
}
