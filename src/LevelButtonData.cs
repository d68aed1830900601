/*
 * Holds the inspector-set unlock settings and level data for one level button. startMission copies
 * the level's scores, backgrounds, name and mode flags into Level's static fields and disables
 * cursor scrolling. It then loads the class named by levelName and switches to PlayState.
 */
using Flixel;
using AdvancedInspector;
using System;

public class LevelButtonData:UnityEngine.MonoBehaviour
{
	[Inspect(-10)]
	public bool hasUpgrade;
	
	[Inspect(-10)]
	public bool awardBoxUnlocksAutomatically;
	
	[Inspect(-10)]
	public int trophiesRequiredForUnlock;
	
	[Inspect(-10)]
	public UNLOCK_TYPE unlockType;

	[Inspect(-10)]
	public LevelData levelData;

	[Inspect(-10)]
	public UnlockChecker unlockChecker;
	
	public int trophiesLeftForUnlock;
	
	public LevelButtonGroup visualGroup;

	public LevelButtonData missionToUnlockWhenFinished;
	
	public void startMission()
	{
		Level.starScore3 = levelData.starScore3;
		Level.scoreStep = levelData.scoreStep;
		Level.backgroundGroundSprite = levelData.backgroundGround;
		Level.backgroundWaterSprite = levelData.backgroundWater;
		Level.backgroundWavesSprite = levelData.backgroundWaves;
		Level.buttonName = name;
		Level.isHardMode = levelData.isHardMode;
		Level.isSurvivalStatic = levelData.isSurvival;
		Level.levelDataName = levelData.dataName;
		Level.levelData = null;
		Level.levelData = levelData;
		LevelSelectionScreen.instance.playerCursor.scrollingDisabled = true;
		// Type.GetType returns null when no loaded type has this name.
		FlxG.nextClass = Type.GetType(levelData.levelName);
		FlxG.switchState("PlayState", false);
	}
	
}
