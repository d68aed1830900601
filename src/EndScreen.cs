using System;
using System.Collections.Generic;
using Flixel;

/// <summary>
/// The mission end screen that Game.endingScene opens once the level is completed or the player is
/// out of lives. It darkens the HUD and shows the run: completed or failed, the score (and a new
/// record), and the stars with what they turn into on saving: the key, trophies and crowns
/// (Game.saveProgress splits them the same way). Next saves and goes back to the map, Retry saves and
/// plays the level again; left and right pick a button, enter presses it.
/// quotesAndHints holds the text keys of the pilot's quotes and hints shown when a mission starts.
/// </summary>
public class EndScreen : FlxGroup
{
	public static Chance<string> quotesAndHints = new Chance<string>(new List<string> {
		"QUOTE_1", "QUOTE_2", "QUOTE_3", "QUOTE_4",
		"HINT_1", "HINT_2", "HINT_3", "HINT_4"
	});

	public Flixel.Button nextButton;
	public Flixel.Button retryButton;

	private Flixel.Button currentButton;
	private int stars;
	private int keys;
	private int trophies;
	private int crowns;

	public new void Construct()
	{
		base.Construct(0);
		countRewards();

		FlxSprite title = FlxNew.Create<FlxSprite>(false);
		title.Construct(0, 0);
		title.loadGraphic(level.levelCompleted ? Data.instance.SpriteEndMessage1 : Data.instance.SpriteEndMessage2);
		title._x = FlxG.center;
		title.y = 90;
		title.shakesOpposite = false;
		add(title);

		int score = saveData.levelScore;
		GameText scoreText = FlxNew.CreateText<GameText>(false);
		scoreText.Construct(0, title.y + title.height + 30, FlxG.height, TXT.Get(TXT.HUD_SCORE) + ": " + Convert.ToString(score), 40, "center", Const.COLOR_TEXT_ORANGE, Data.FontBombard);
		scoreText.shakesOpposite = false;
		add(scoreText);

		if (score > game.currentHighScore)
		{
			GameText recordText = FlxNew.CreateText<GameText>(false);
			recordText.Construct(0, scoreText.y + 50, FlxG.height, TXT.Get(TXT.HUD_NEW_RECORD), 28, "center", Const.COLOR_TEXT_YELLOW_WHITE, Data.FontBombard);
			recordText.shakesOpposite = false;
			add(recordText);
		}

		float rewardsY = scoreText.y + 110;
		addReward(Data.instance.SpriteMapUIStarIcon, stars, 0, rewardsY);
		addReward(Data.instance.SpriteMapUIKeyIcon, keys, 1, rewardsY);
		addReward(Data.instance.SpriteMapUITrophyIcon, trophies, 2, rewardsY);
		addReward(Data.instance.SpriteMapUICrownIcon, crowns, 3, rewardsY);

		// Placed like the goal panel's map and play buttons: half a width either side of centre.
		retryButton = addButton(Data.instance.SpriteNewButtonsRetry, onRetryButtonClicked);
		retryButton.x -= retryButton.width * 0.5f;
		nextButton = addButton(Data.instance.SpriteButtonMapNext, onNextButtonClicked);
		nextButton.x += nextButton.width * 0.5f;

		currentButton = nextButton;
		currentButton.isChecked = true;
	}

	/// <summary>
	/// Stars as the run ends. On saving, a boss level turns the first star of a main mission into
	/// its key and the rest into crowns; other main missions turn the first star into the key (a
	/// tutorial only at 3 stars) and the rest into trophies; side missions keep them all. Survival
	/// runs count the crowns they won.
	/// </summary>
	private void countRewards()
	{
		stars = level.starsCollected;
		if (level.isSurvival)
		{
			crowns = level.crownsGainedInThisRun;
			return;
		}
		if (Level.levelData.isBossLevel)
		{
			if (!Level.levelData.isSideMission && stars > 0)
			{
				keys = 1;
			}
			crowns = stars - keys;
		}
		else
		{
			if (!Level.levelData.isSideMission && (level.isTutorial ? stars == 3 : stars > 0))
			{
				keys = 1;
			}
			trophies = stars - keys;
		}
	}

	private void addReward(UnityEngine.Sprite icon, int count, int column, float y)
	{
		float centerX = FlxG.center + (column - 1.5f) * 110;

		FlxSprite iconSprite = FlxNew.Create<FlxSprite>(false);
		iconSprite.Construct(0, 0);
		iconSprite.loadGraphic(icon);
		iconSprite._x = centerX;
		iconSprite.y = y;
		iconSprite.shakesOpposite = false;
		add(iconSprite);

		GameText countText = FlxNew.CreateText<GameText>(false);
		countText.Construct(centerX - 50, y + iconSprite.height + 4, 100, Convert.ToString(count), 30, "center", Const.COLOR_TEXT_WHITE, Data.FontBombard);
		countText.shakesOpposite = false;
		add(countText);
	}

	private Flixel.Button addButton(UnityEngine.Sprite graphic, Action onClick)
	{
		Flixel.Button button = FlxNew.Create<Flixel.Button>();
		button.Construct(0, 0, graphic, onClick);
		button.shakesOpposite = false;
		button._x = FlxG.center;
		button.y = FlxG.height - button.height - 40;
		add(button);
		return button;
	}

	private void onNextButtonClicked()
	{
		game.saveProgress();
		game.exitGame("LevelSelectionScreen");
	}

	private void onRetryButtonClicked()
	{
		game.saveProgress();
		FlxG.nextClass = level.GetType();
		game.exitGame("PlayState");
	}

	public override void update()
	{
		base.update();
		// The menu's black backdrop rises to 0.7 while the screen is shown; continuing play after
		// the end screen sets it back to 0.
		game.menu.blackBKG.alpha = UMath.min(0.7f, game.menu.blackBKG.alpha + 2f * timeElapsed);

		if (Controls.MENU_MOVE_LEFT || Controls.MENU_MOVE_RIGHT)
		{
			currentButton.isChecked = false;
			currentButton = Controls.MENU_MOVE_LEFT ? retryButton : nextButton;
			currentButton.isChecked = true;
		}
		if (Controls.MENU_ENTER && !currentButton.pressed)
		{
			currentButton.activate();
		}
	}
}
