/*
 * Callers queue a factory, such as the method group Voices.Confirm, instead of a started sound, so
 * nothing is heard until update takes it off the queue and calls it. Each named method plays one
 * fixed sound id through play and returns the AudioSource that SoundManager gives back; update
 * keeps that source in current to tell when the line has ended. The queue and current are static,
 * so all callers share one line at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The announcer's voice lines. playVoice queues a line and update (once a frame) starts the next
/// one when the previous has stopped, so lines never talk over each other. Voices play at the
/// WeaponBox.voiceVolumeMulti level, like the weapon pick-up calls.
/// </summary>
public class Voices
{
	public static bool forceNewWorldUnlockedVoice;
	public static bool forceBossStageVoice;

	/// <summary>
	/// First in, first out: index 0 is the next line to start.
	/// </summary>
	private static List<Func<AudioSource>> queue = new List<Func<AudioSource>>();
	private static AudioSource current;

	public static void playVoice(Func<AudioSource> voice)
	{
		queue.Add(voice);
	}

	public static void update()
	{
		// A source that is still playing holds the queue for this frame; a null or stopped one
		// frees the slot.
		if (current != null && current.isPlaying)
		{
			return;
		}
		// Cleared first, so an empty queue leaves no finished source behind.
		current = null;
		if (queue.Count > 0)
		{
			// At most one line starts per call; if the factory returns null, the next update
			// starts the following line at once.
			Func<AudioSource> voice = queue[0];
			queue.RemoveAt(0);
			current = voice();
		}
	}

	private static AudioSource play(string id)
	{
		// The volume is six times the multiplier, so a multiplier of 0.5 passes 3 to SoundManager.
		return SoundManager.playSound(id, 6f * WeaponBox.voiceVolumeMulti);
	}

	public static AudioSource TeltaVanIntro()
	{
		return play("sndVoiceIntro");
	}

	public static AudioSource SelectYourMission()
	{
		return play("sndVoiceSelectYourMission");
	}

	public static AudioSource Confirm()
	{
		return play("sndVoiceConfirm");
	}

	public static AudioSource MissionStart()
	{
		return play("sndVoiceMissionStart");
	}

	public static AudioSource NewHighscore()
	{
		return play("sndVoiceNewHighscore");
	}

	public static AudioSource PlayerWonNewMissionUnlocked()
	{
		return play("sndVoiceNewMissionUnlocked");
	}

	public static AudioSource PlayVoiceNewWorldUnlocked()
	{
		return play("sndVoiceNewWorldUnlocked");
	}

	public static AudioSource PlayVoiceGoalDestroyEnemies()
	{
		return play("sndVoiceGoalDestroyEnemies");
	}

	public static AudioSource PlayVoiceGoalSliceSoldiers()
	{
		return play("sndVoiceGoalSliceSoldiers");
	}

	public static AudioSource PlayVoiceGoalWithPropellers()
	{
		return play("sndVoiceGoalWithPropellers");
	}

	public static AudioSource PlayVoiceDestroyEnemiesByShooting()
	{
		return play("sndVoiceGoalByShooting");
	}

	public static AudioSource PlayVoiceGoalSurvive()
	{
		return play("sndVoiceGoalSurvive");
	}

	public static AudioSource PlayVoiceGoalCollectPickups()
	{
		return play("sndVoiceGoalCollectPickups");
	}

	public static AudioSource PlayVoiceGoalDestroyGeneralZhang()
	{
		return play("sndVoiceGoalDestroyGeneralZhang");
	}

	public static AudioSource PlayVoiceGoalScorePoints()
	{
		return play("sndVoiceGoalScorePoints");
	}

	public static AudioSource PlayVoiceGoalDestroyEnemiesWithOverdrive()
	{
		return play("sndVoiceGoalWithOverdrive");
	}

	public static AudioSource PlayVoiceGoalWithoutShooting()
	{
		return play("sndVoiceGoalWithoutShooting");
	}

	public static AudioSource PlayVoiceGoalWhileShootingNonStop()
	{
		return play("sndVoiceGoalShootingNonStop");
	}

	public static AudioSource PlayVoiceGoalWithoutLosingLife()
	{
		return play("sndVoiceGoalWithoutLosingLife");
	}

	public static AudioSource PlayVoiceGoalWithoutUsingOverdrive()
	{
		return play("sndVoiceGoalWithoutOverdrive");
	}
}
