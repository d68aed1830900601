/*
 * Inspector-edited settings for one level as a Unity component: mode flags, background and
 * screenshot sprites, text keys and names, and scoring values. It has no behaviour of its own;
 * other code reads the public fields.
 */
using AdvancedInspector;
using UnityEngine;

public class LevelData : MonoBehaviour
{
	[Inspect(-2)]
	public bool hasStory;
	[Inspect(-2)]
	public bool hasScoreMode;
	[Inspect(-2)]
	public bool isBossLevel;
	[Inspect(-2)]
	public Sprite backgroundGround;
	[Inspect(-2)]
	public Sprite backgroundWater;
	[Inspect(-2)]
	public Sprite backgroundWaves;
	[Inspect(-2)]
	public BUTTON_TYPE buttonType;
	[Inspect(-2)]
	public Sprite screenshotImage;
	[Inspect(-2)]
	public Sprite screenshotImageLocked;
	[Inspect(-2)]
	public bool isSurvival;
	[Inspect(-2)]
	public bool isHardMode;
	[Inspect(-2)]
	public bool isTutorial;
	[Inspect(-2)]
	public bool isSideMission;
	/// <summary>
	/// The initializers give newly added components these defaults: scoreStep 50000,
	/// scoreMultiplier 1, reward and starScore3 -1, and empty strings.
	/// </summary>
	[Inspect(-2)]
	public int scoreStep = 50000;
	[Inspect(-2)]
	public string levelNameKey = string.Empty;
	[Inspect(-2)]
	public string specificDescriptionKey = string.Empty;
	[Inspect(-2)]
	public string levelName = string.Empty;
	[Inspect(-2)]
	public string dataName = string.Empty;
	[Inspect(-2)]
	public int reward = -1;
	[Inspect(-2)]
	public string description = string.Empty;
	[Inspect(-2)]
	public float scoreMultiplier = 1f;
	[Inspect(-2)]
	public int starScore3 = -1;
}
