using System;
using DG.Tweening;
using Flixel;

/// <summary>
/// The level intro panel shown while the helicopter lands and the goals are typed: the mission name
/// on the intro banner at the bottom of the screen, fading in. It also holds the "loading tasks"
/// line, which Game draws itself while leaderboard tasks are being fetched, also after the level has
/// started; Game calls onClose and removes the panel when the level starts.
/// </summary>
public class IntroGroup : FlxGroup
{
	public GameText loadingTasksText;

	private FlxSprite banner;
	private GameText nameText;
	private Sequence fadeInSequence;

	public void Construct(int levelIndex)
	{
		base.Construct(0);

		banner = FlxNew.Create<FlxSprite>(false);
		banner.Construct(0, 0);
		banner.loadGraphic(Data.instance.SpriteIntroMSG2);
		banner._x = FlxG.center;
		banner.y = FlxG.height - banner.height - 20;
		banner.shakesOpposite = false;
		add(banner);

		// The mission number is one-based, as in Game's mission title.
		string missionName = Level.levelData != null
			? TXT.Get(Level.levelData.levelNameKey).ToUpper()
			: "MISSION " + Convert.ToString(Level.GetLevelIndex(levelIndex) + 1);
		nameText = FlxNew.CreateText<GameText>(false);
		nameText.Construct(0, 0, FlxG.height, missionName, 30, "center", Const.COLOR_TEXT_ORANGE, Data.FontBombard);
		nameText._y = banner._y;
		nameText.shakesOpposite = false;
		add(nameText);

		loadingTasksText = FlxNew.CreateText<GameText>(false);
		loadingTasksText.Construct(0, FlxG.center, FlxG.height, "LOADING TASKS...", 24, "center", Const.COLOR_TEXT_WHITE, Data.FontBombard);
		loadingTasksText.shakesOpposite = false;

		banner.alpha = nameText.alpha = 0;
		fadeInSequence = DOTween.Sequence();
		fadeInSequence.Append(DOTween.To(newAlpha => { banner.alpha = nameText.alpha = newAlpha; }, 0f, 1f, 0.5f));
		fadeInSequence.Play();
	}

	/// <summary>
	/// Stops the fade so it no longer touches the panel once Game has removed it.
	/// </summary>
	public void onClose()
	{
		if (fadeInSequence != null)
		{
			fadeInSequence.Kill(false);
			fadeInSequence = null;
		}
	}
}
