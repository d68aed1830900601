/*
 * Runs a tutorial level as a sequence of numbered states. Subclasses override SetState to set each
 * state's goal and enemies. checkGoal turns that goal's counter into progress and calls NextState
 * when progress reaches goalCondition. NextState empties the spawn tables through ResetState,
 * advances tutorialState, awards stars, plays an explosion and hides enemies. update shows enemies
 * again whenever spawning is enabled. The first state is applied on the first draw, and checkGoal
 * reports 0 until OnStarted has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Flixel;

public class Tutorial : Level
{
	protected int tutorialState = 0;
	protected float lastLevelScore;
	/// <summary>
	/// ResetState copies this into lastLevelScore. That becomes the baseline subtracted from the
	/// saved level score for score goals.
	/// </summary>
	protected float nextLevelScore;
	protected int totalStates;
	public float showTutorialMessageTimer;
	public bool shownTutorial;
	private bool spawnedStar;
	private bool firstTaskSet;
	private PowerUp healthPack;
	private float healthTimer = 1;
	private bool didStarted;
	protected float disabledProgressTimer;
	protected string waveText = String.Empty;
	protected string firstGoalText = String.Empty;

	public override void Construct()
	{
		base.Construct();
		isTutorial = true;
	}

	protected void onAllTasksFinished()
	{
		// Finishes in one of two ways. In collect-star mode, end stars are added and spawnedStar
		// blocks any further NextState. Otherwise 3 stars are added and the level completes at
		// once.
		if (Const.IS_COLLECT_STAR_TO_WIN)
		{
			spawnStarsAtEnd();
			spawnedStar = true;
		}
		else
		{
			addGameStar(3);
			levelCompleted = true;
		}
	}

	public override void draw()
	{
		// The initial state is applied on the first draw, and the menu progress is reset along
		// with it.
		if (!firstTaskSet)
		{
			firstTaskSet = true;
			SetState(tutorialState);
			game.menu.ResetProgress(goalText, 12);
		}
		base.draw();
	}

	public override void onGoalTextClicked()
	{
		resetMenuAndProgress();
	}

	protected void resetTutorialMessages()
	{
		shownTutorial = false;
		game.menu.removeTutorialMessages();
		showTutorialMessageTimer = 0;
	}

	protected void resetMenuAndProgress()
	{
		// The menu goal is refreshed only while a state remains, but the level counters are zeroed
		// either way.
		if (tutorialState < totalStates)
			game.menu.ResetProgress(goalText, (int)goalCondition);
		level.enemiesKilled = 0;
		level.timePassed = 0;
		level.catsSaved = 0;
		level.isTimedLevel = false;
		level.currentProgressOfGoal = 0;
		level.percentageComplete = 0;
		resetTutorialMessages();
	}

	protected void spawnStarsAtEnd()
	{
		addGameStar(3);
		totalStarsRecord = 3;

	}

	protected virtual void ResetState()
	{
		// Replaces every spawn table with an empty one, so no enemy types carry over into the next
		// state.
		staticEnemiesSpawnTypes = new List<List<object>>();
		enemyLimits = new List<EnemyLimit>();
		enemyFactories = new List<EnemyFactory>();

		enemiesSpawnTypes = new List<List<object>>();
		currentEnemySpawnTypes = new Chance<object>(new List<object>());
		waveText = String.Empty;
		resetTutorialMessages();
		lastLevelScore = nextLevelScore;
	}

	protected virtual void SetState(int state)
	{
		resetTutorialMessages();
	}

	public override void update()
	{
		if (isSpawningEnabled)
		{
			// Only ever sets exists to true. NextState sets it to false, so enemies stay hidden
			// after a state change until spawning is enabled.
			game.enemies.exists = true;
		}
		spawnHealthIfLessThanMaxHealth();
		base.update();
	}

	protected virtual void spawnHealthIfLessThanMaxHealth()
	{
	}

    protected override void setGoal(int goalType, float goalCondition, bool resetMenuProgress = true, string forceGoalText = "")
    {
		// Always passes false for resetMenuProgress, whatever the caller asks for. Tutorial menu
		// progress is reset by resetMenuAndProgress instead.
		base.setGoal(goalType, goalCondition, false, forceGoalText);
    }

	protected virtual void NextState()
	{
		if (spawnedStar)
			return;
		resetTutorialMessages();
		ResetState();
		// ResetState runs before the index advances and SetState runs, so the new state starts
		// from empty spawn tables.
		tutorialState++;
		tasksCompletedCount = tutorialState;
		totalTasksFinishedInRowThisPlay++;
		resetProgress();
		SetState(tutorialState);
		NextWaveExplosion();
		// Stars equal the number of cleared states, so two states give 2 stars. Once the level is
		// completed, the count is forced to 3.
		if(!level.levelCompleted)
			goalsCompletedCount++;
		else
			goalsCompletedCount = 3;
		starsCollected = goalsCompletedCount;
		addGameStar(starsCollected);
		if (!level.levelCompleted)
		{
			showGoalOnTop(true,true);
		}
		
		game.enemies.exists = false;
	}

	public override void startLevel ()
	{
		base.startLevel ();
	}

	public override void OnStarted ()
	{
		didStarted = true;
	}

	protected virtual void CreateWaveText(String t)
	{
		FadeText text = game.fadeTextEffects.recycleFromThis(0);
		if (!text._constructed)
			text.Construct();
		text.reset();
		// waveText is taken from t only when empty. ResetState clears it, so the first text shown
		// in a state is kept for that state.
		if (waveText == String.Empty)
			waveText = t;
		text.text = waveText;
		text.size = 70;
		text._x = 290;
		text.y = 200;
	}

	protected virtual void NextWaveExplosion()
	{
		// Each explosion sets disabledProgressTimer to 1.
		disabledProgressTimer = 1;
		StartEndNukeExplosion end_exp = game.startEndNukeExplosions.recycleFromThis(0);
		if (!end_exp._constructed)
			end_exp.Construct();
		end_exp.reset();

		FlxG.camera.shake(0.01f, 0.3f, null, true);
		game.createWaterSplash(end_exp, 2.4f);
	}

	protected override float checkGoal()
	{
		// Before OnStarted, progress stays 0 and no state can advance.
		if(!didStarted)
			return 0;
		
		// lastProgressValue only follows currentProgressOfGoal after it has moved by at least 1.
		// It is compared with the previous frame's value, because the new one is computed below.
		if (UMath.abs(currentProgressOfGoal - lastProgressValue) >= 1)
		{
			lastProgressValue = currentProgressOfGoal;
		}
		if (goalType == Level.GOAL_SCORE)
			currentProgressOfGoal = saveData.levelScore - lastLevelScore - goalScoreReduction;
		else if (goalType == Level.GOAL_KILL_ALL
		     || goalType == Level.GOAL_KILL_WITH_PROPELLERS
		     || goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS
		     || goalType == Level.GOAL_KILL_WITH_GUN
		     || level.goalType == Level.GOAL_KILL_WITH_OVERDRIVE)
			currentProgressOfGoal = enemiesKilled;
		else if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
			currentProgressOfGoal = timePassed;
		else if (goalType == Level.GOAL_SAVE_PUSSIES)
			currentProgressOfGoal = catsSaved;
		else if (goalType == Level.GOAL_BLOW_OFF_POISON)
			currentProgressOfGoal = poisonGasesBlownOffCount;
		else if (goalType == Level.GOAL_DEFLECT_BULLETS)
			currentProgressOfGoal = deflectedBullets;
		else if (goalType == Level.GOAL_USE_SPECIAL)
		{
			currentProgressOfGoal = player.propeler.totalSpecialUsed;
		}
		else if (goalType == Level.GOAL_FILL_SPECIAL)
		{
			currentProgressOfGoal = player.special / player.MAX_SPECIAL;
		}else if (goalType == Level.GOAL_COLLECT_POWERUPS)
		{
			currentProgressOfGoal = level.powerupsCollected;
		}
		else if (goalType == Level.GOAL_RAISE_COMBO)
		{
			currentProgressOfGoal = player.combo;
		}
		else if (goalType == Level.GOAL_REDUCE_COMBO_WITH_GODMODE)
		{
			currentProgressOfGoal = player.totalComboReducedWithGodMode;
		}
		
		// Reaching the goal advances the state at once and reports 1. Otherwise progress is a
		// fraction, so 3 kills out of 10 gives 0.3.
		if (currentProgressOfGoal >= goalCondition)
		{
			NextState();
			return 1;
		}
		return currentProgressOfGoal / goalCondition;
	}
}
