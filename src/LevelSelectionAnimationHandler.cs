/*
 * Queues level-select button animations by kind and advances at most one per update call. Priority
 * entries go first, then award, trophy, world-unlocking and mission-unlocked animations, so an
 * unlocking world waits for every pending award and trophy animation. An animation starts on the
 * first update that reaches it and stays in its list as currentAnimation until isFinished. It is
 * then removed, so the next update takes the following one. The static isAnimating stays true from
 * any start until an update finds no non-null queued animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectionAnimationHandler : MonoBehaviour
{
	private List<LevelButtonAnimation> animationsWithPriority;
	private List<LevelButtonAnimationGainingTrophies> animationsGainingTrophies;
	private List<LevelButtonAnimationGotAward> animationsGainingAward;
	private List<LevelButtonAnimationUnlockedMission> animationsUnlockedMission;
	private List<LevelButtonAnimationUnlockingWorld> animationsUnlockingWorld;
	public LevelButtonAnimation currentAnimation;

	public static bool isAnimating = false;

	private float transitionTimeScale = 1f;

	public LevelSelectionAnimationHandler()
	{
		animationsWithPriority = new List<LevelButtonAnimation>();
		animationsGainingTrophies = new List<LevelButtonAnimationGainingTrophies>();
		animationsGainingAward = new List<LevelButtonAnimationGotAward>();
		animationsUnlockedMission = new List<LevelButtonAnimationUnlockedMission>();
		animationsUnlockingWorld = new List<LevelButtonAnimationUnlockingWorld>();
	}

	/// <summary>
	/// The priority flag wins over the type. A non-priority animation of none of the four types is
	/// not stored and never plays.
	/// </summary>
	public void addAnimation(LevelButtonAnimation anim, bool priority = false)
	{
		if (priority)
		{
			animationsWithPriority.Add(anim);
			return;
		}
		if (anim is LevelButtonAnimationGainingTrophies)
		{
			animationsGainingTrophies.Add(anim as LevelButtonAnimationGainingTrophies);
			return;
		}
		if (anim is LevelButtonAnimationGotAward)
		{
			animationsGainingAward.Add(anim as LevelButtonAnimationGotAward);
			return;
		}
		if (anim is LevelButtonAnimationUnlockedMission)
		{
			animationsUnlockedMission.Add(anim as LevelButtonAnimationUnlockedMission);
			return;
		}
		if (anim is LevelButtonAnimationUnlockingWorld)
		{
			animationsUnlockingWorld.Add(anim as LevelButtonAnimationUnlockingWorld);
		}
	}

	private void onNewButtonAnimationStarted()
	{
		isAnimating = true;
	}

	private void onAnimationFinished()
	{
		currentAnimation = null;
	}

	/// <summary>
	/// Counts only the four typed lists, leaving out priority animations. Null entries are counted
	/// too.
	/// </summary>
	public int animationsCount()
	{
		return animationsGainingTrophies.Count + animationsGainingAward.Count + animationsUnlockedMission.Count + animationsUnlockingWorld.Count;
	}

	public void update()
	{
		// Nothing advances, and isAnimating keeps its value, while a narrative group exists or the
		// ending animation is showing.
		if ((LevelSelectionScreen.instance.narrativeGroup != null && LevelSelectionScreen.instance.narrativeGroup.exists) || LevelSelectionScreen.instance.endingAnimationShowing)
		{
			return;
		}
		// Each loop returns after the first non-null entry, so later lists wait. Null entries are
		// skipped but stay in the list.
		for (int i = 0; i < animationsWithPriority.Count; i++)
		{
			LevelButtonAnimation levelButtonAnimation = animationsWithPriority[i];
			if (levelButtonAnimation == null)
			{
				continue;
			}
			if (!levelButtonAnimation.isPlaying)
			{
				onNewButtonAnimationStarted();
				// play runs once, on the first update where isPlaying is false, with the shared
				// time scale.
				levelButtonAnimation.play(transitionTimeScale);
			}
			currentAnimation = levelButtonAnimation;
			levelButtonAnimation.update();
			if (levelButtonAnimation.isFinished)
			{
				onAnimationFinished();
				// The removal is followed by return, so the loop never continues on a shifted
				// index.
				animationsWithPriority.Remove(levelButtonAnimation);
			}
			return;
		}
		for (int j = 0; j < animationsGainingAward.Count; j++)
		{
			LevelButtonAnimationGotAward levelButtonAnimationGotAward = animationsGainingAward[j];
			if (levelButtonAnimationGotAward == null)
			{
				continue;
			}
			if (!levelButtonAnimationGotAward.isPlaying)
			{
				onNewButtonAnimationStarted();
				levelButtonAnimationGotAward.play(transitionTimeScale);
			}
			currentAnimation = levelButtonAnimationGotAward;
			levelButtonAnimationGotAward.update();
			if (levelButtonAnimationGotAward.isFinished)
			{
				onAnimationFinished();
				animationsGainingAward.Remove(levelButtonAnimationGotAward);
			}
			return;
		}
		for (int k = 0; k < animationsGainingTrophies.Count; k++)
		{
			LevelButtonAnimationGainingTrophies levelButtonAnimationGainingTrophies = animationsGainingTrophies[k];
			if (levelButtonAnimationGainingTrophies == null)
			{
				continue;
			}
			if (!levelButtonAnimationGainingTrophies.isPlaying)
			{
				onNewButtonAnimationStarted();
				levelButtonAnimationGainingTrophies.play(transitionTimeScale);
			}
			currentAnimation = levelButtonAnimationGainingTrophies;
			levelButtonAnimationGainingTrophies.update();
			if (levelButtonAnimationGainingTrophies.isFinished)
			{
				onAnimationFinished();
				animationsGainingTrophies.Remove(levelButtonAnimationGainingTrophies);
			}
			return;
		}
		for (int l = 0; l < animationsUnlockingWorld.Count; l++)
		{
			LevelButtonAnimationUnlockingWorld levelButtonAnimationUnlockingWorld = animationsUnlockingWorld[l];
			if (levelButtonAnimationUnlockingWorld == null)
			{
				continue;
			}
			if (!levelButtonAnimationUnlockingWorld.isPlaying)
			{
				onNewButtonAnimationStarted();
				levelButtonAnimationUnlockingWorld.play(transitionTimeScale);
			}
			currentAnimation = levelButtonAnimationUnlockingWorld;
			levelButtonAnimationUnlockingWorld.update();
			if (levelButtonAnimationUnlockingWorld.isFinished)
			{
				onAnimationFinished();
				animationsUnlockingWorld.Remove(levelButtonAnimationUnlockingWorld);
			}
			return;
		}
		for (int m = 0; m < animationsUnlockedMission.Count; m++)
		{
			LevelButtonAnimationUnlockedMission levelButtonAnimationUnlockedMission = animationsUnlockedMission[m];
			if (levelButtonAnimationUnlockedMission == null)
			{
				continue;
			}
			if (!levelButtonAnimationUnlockedMission.isPlaying)
			{
				onNewButtonAnimationStarted();
				levelButtonAnimationUnlockedMission.play(transitionTimeScale);
			}
			currentAnimation = levelButtonAnimationUnlockedMission;
			levelButtonAnimationUnlockedMission.update();
			if (levelButtonAnimationUnlockedMission.isFinished)
			{
				onAnimationFinished();
				animationsUnlockedMission.Remove(levelButtonAnimationUnlockedMission);
			}
			return;
		}
		// Reached only when every list is empty or holds only nulls.
		isAnimating = false;
	}
}
