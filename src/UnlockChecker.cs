/*
 * Tracks one level button's progression in three states: finished, shown and unlocked. Each state
 * has a just flag that is true while the state holds but the save data does not yet record it as
 * played. Construct stores the name used as a save-key suffix, can force everything open, and then
 * calls readAllDataAndSetFlags. That method reads the save data and the finished state of the
 * other buttons listed as conditions. The save methods record a played state, so the just flag
 * stays false on later reads.
 */
using System.Collections.Generic;
using UnityEngine;
using AdvancedInspector;

public class UnlockChecker : MonoBehaviour
{
	public static bool unlockAll = false;
	public static bool unlockAllTreasure = false;

	[Inspect(-5)]
	public LevelButtonData lockedByWorld;

	/// <summary>
	/// Suffix for every save key this checker reads or writes.
	/// </summary>
	string name;
	LevelButtonData button;
	bool isGate;
	SaveData saveData;

	public bool isPlayingFinishedAnimation;
	public bool isPlayingUnlockingAnimation;
	public bool isPlayingShowingAnimation;
	[Inspect(-5)]
	public bool lockedByAward = false;

	[Inspect(-2)]
	public bool autoFinished = false;
	public bool isJustFinished = false; 
	bool _isFinished = false;

	[Inspect(-2)]
	public bool autoUnlocked = false;
	bool _isUnlocked = false;
	public bool isJustUnlocked = false;

	bool _isShown = false;
	[Inspect(-2)]
	bool autoShown = false;
	public bool isJustShown = false;

	[Inspect(-5)]
	public List<LevelButtonData> _unlockConditionButtons = new List<LevelButtonData>();
	
	[Inspect(-4)]
	public List<LevelButtonData> _shownConditionButtons = new List<LevelButtonData>();
	
	[Inspect(-4)]
	public List<LevelButtonData> _finishedConditionButtons = new List<LevelButtonData>();
	
	public void Construct(string name, LevelButtonData button)
	{
			this.name = name;
			saveData = SaveData.instance;
			this.button = button;
			// With unlockAll, the button is marked shown and auto-unlocked, and both progression
			// keys are saved so no show animation plays; unlockAllTreasure also marks it finished.
			// Example: with both flags set, isJustFinished is set true here, but
			// readAllDataAndSetFlags then reads the just-saved finished key as 1 and clears it.
			if(unlockAll) {
				isShown = autoShown = true;
				
				isJustShown = false;
				
				saveData.save (SaveData.PROGRESSION_STATE_SHOWED+name, 1);
				saveData.save (SaveData.PROGRESSION_STATE_AUTO_UNLOCKED+name, 1);
				autoUnlocked = true;
				
				if (unlockAllTreasure) {
					isUnlocked = true;
					autoUnlocked = true;
					isJustUnlocked = false;
				}
				
				if(unlockAllTreasure) {   
					saveData.save(SaveData.FINISHED+name, 1);
					isFinished = autoFinished = isJustFinished = true;
					saveData.save (SaveData.PROGRESSION_STATE_FINISHED+name, 1);
					LevelSelectionScreen.instance.unlockAllUpgrades();
				}
				
				saveData.save(SaveData.TOTAL_TROPHIES_LAST, 1000);
			}

			readAllDataAndSetFlags();
	}
	
	public void readAllDataAndSetFlags()
	{
		// A just flag is recomputed only when its state holds; otherwise it keeps its previous
		// value. The shown and unlocked results read other buttons' isFinished, so they depend on
		// the order in which checkers are read.
		checkIsFinished ();
		if(isFinished) {
			checkIsJustFinished ();
		}
		checkIsShown ();
		if(isShown) {
			checkIsJustShown ();
		}
		checkIsUnlocked ();
		if(isUnlocked) {
			checkIsJustUnlocked ();
		}
	}
	
	/// <summary>
	/// True once the state holds and its animation is recorded as played; the shown and unlocked
	/// methods below follow the same pattern.
	/// </summary>
	public bool isFinishedAndAnimationPlayed()
	{
		return isFinished && !isJustFinished;
	}
	
	public bool isShownAndAnimationPlayed()
	{
		return isShown && !isJustShown;
	}
	
	public bool isUnlockedAndAnimationPlayed()
	{
		return isUnlocked && !isJustUnlocked;
	}
	
	//---------------------------------------------------------------------
	// FINISHED PROPERTIES
	//---------------------------------------------------------------------
	[Inspect(-2)]
	public bool isFinished
	{
		get
		{
			return _isFinished;
		}
		set 
		{
			_isFinished = value;
		}
	}
	
	void checkIsFinished()
	{
		// Finished if forced, if the saved finished value is positive, or if every
		// finished-condition button is finished.
		isFinished = autoFinished || saveData.read<int> (SaveData.FINISHED+name) > 0 || checkIsFinishedByLocks();
	}
	
	void checkIsJustFinished()
	{
		isJustFinished = isFinished && saveData.read<int>(SaveData.PROGRESSION_STATE_FINISHED + name) != 1;
	}
	
	public void saveFinished(int value)
	{ 
		saveData.save(SaveData.FINISHED + name, value);
		// Only a value of 1 sets isFinished in memory, while checkIsFinished treats any positive
		// saved value as finished. Example: saving 2 leaves isFinished false until the next read
		// makes it true.
		isFinished = value == 1;
	}
	
	public void saveJustFinished()
	{
		isJustFinished = false;
		saveData.save(SaveData.PROGRESSION_STATE_FINISHED + name, 1);
	}
	
	//---------------------------------------------------------------------
	// UNLOCK PROPERTIES
	//---------------------------------------------------------------------
	[Inspect(-2)]
	public bool isUnlocked
	{
		get
		{
			// autoUnlocked takes precedence over the stored value, so setting isUnlocked to false
			// leaves an auto-unlocked button unlocked.
			return _isUnlocked || autoUnlocked;
		}
		set
		{
			_isUnlocked = value;
		}
	}

	public bool checkIsUnlocked()
	{
		// Later checks override earlier ones. Condition buttons and trophies come first.
		// lockedByAward then replaces that result with the saved award flag, and lockedByWorld
		// replaces everything with that world's unlocked state. Example: all conditions finished
		// plus lockedByAward with no saved flag gives false, but a lockedByWorld whose checker is
		// unlocked turns it back to true.
		bool auxIsUnlocked = true;
		
		/// CHECA TOTAL DOS TOTAL DOS TROFEUS E TROFEUS FALTANTES
		for(int i = 0; i < _unlockConditionButtons.Count; i++) {
			// Null entries are skipped, and an empty list passes.
			if(_unlockConditionButtons[i] != null && !_unlockConditionButtons[i].unlockChecker.isFinished) {
				auxIsUnlocked = false;
				break;
			}
		}

		// The trophy gate applies only when the button requires trophies.
		if (auxIsUnlocked && button.trophiesRequiredForUnlock > 0 && button.trophiesLeftForUnlock > 0) {
			auxIsUnlocked = false;
		}

		if(lockedByAward) {
			if(saveData.read<int>(SaveData.LOCKED_BY_AWARD+name) == 1) {
				auxIsUnlocked = true;
			}
			else {
				auxIsUnlocked = false;
			}
		}
		
		/// CHECA SE DEPENDE DE PLANETA 
		if(lockedByWorld != null) {
			if(!lockedByWorld.unlockChecker.isUnlocked) {
				auxIsUnlocked = false;
			} else {
				auxIsUnlocked = true;
			}

			Debug.Log(lockedByWorld.levelData.dataName);
			Debug.Log(button.levelData.dataName);
			Debug.Log(!lockedByWorld.unlockChecker.isUnlocked);
		}
		
		isUnlocked = autoUnlocked || auxIsUnlocked;
		return isUnlocked;
	}
	
	void checkIsJustUnlocked()
	{
		isJustUnlocked = isUnlocked && saveData.read<int>(SaveData.PROGRESSION_STATE_UNLOCKED + name) != 1;
		
		/// CASO ESPECIAL PRA ATUALIZAR LOCKED POR ACHIEVEMENT, JÁ QUE GAME ESTA CLOSED NO MOMENTO
		if(isJustUnlocked && _unlockConditionButtons.Count == 0 && button.trophiesRequiredForUnlock == 0 && !lockedByAward) {
			saveJustUnlocked();
		}
		
		// Auto-unlocked buttons never report a pending unlock, though nothing is saved here.
		if(autoUnlocked) {
			isJustUnlocked = false;
		}
	}
	
	public void saveJustUnlocked()
	{
		isJustUnlocked = false;
		saveData.save(SaveData.PROGRESSION_STATE_UNLOCKED + name, 1);
	}
	
	//tava salvando en progression, mas pra broncs, trofeus e afins, na opçao de reset progression isso deve resetar...
	public void unlockByAward()
	{
		// The saved award flag lets checkIsUnlocked pass the award check on later reads.
		// lockedByAward is cleared for this session, and the unlock is recorded as played, so no
		// animation follows.
		saveData.save(SaveData.LOCKED_BY_AWARD + name, 1);
		isUnlocked = true;
		isJustUnlocked = false;
		lockedByAward = false;
		saveData.save(SaveData.PROGRESSION_STATE_UNLOCKED + name, 1);
	}
	
	//---------------------------------------------------------------------
	// SHOW PROPERTIES
	//---------------------------------------------------------------------
	[Inspect(-2)]
	public bool isShown
	{
		get
		{
			return _isShown;
		}
		set 
		{
			_isShown = value;
		}
	}

	void checkIsShown()
	{
		bool auxIsShown = true;
		
		for(int i = 0; i < _shownConditionButtons.Count; i++) {
			if(_shownConditionButtons[i] != null && !_shownConditionButtons[i].unlockChecker.isFinished) {
				auxIsShown = false;
				break;
			}
		}
		
		// An empty or all-null condition list counts as shown.
		isShown = auxIsShown || autoShown;
	}
	
	void checkIsJustShown()
	{
		isJustShown = isShown && saveData.read<int>(SaveData.PROGRESSION_STATE_SHOWED + name) != 1;
	}
	
	public void saveJustShown()
	{
		isJustShown = false;
		saveData.save(SaveData.PROGRESSION_STATE_SHOWED + name, 1);
	}
	
	//---------------------------------------------------------------------
	// LOCK DE FINISHED POR ACHIEVEMENT
	//---------------------------------------------------------------------
	bool checkIsFinishedByLocks()
	{
		bool auxIsFinished = true;

		// Unlike the shown and unlock checks, an empty list means not finished. A list of only
		// null entries still counts as finished.
		if(_finishedConditionButtons.Count == 0) {
			return false;
		}
		
		for(int i = 0; i < _finishedConditionButtons.Count; i++) {
			if(_finishedConditionButtons[i] != null && !_finishedConditionButtons[i].unlockChecker.isFinished) {
				auxIsFinished = false;
				break;
			}
		}
		
		return auxIsFinished;
	}
}
