using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and sound effects through AudioSources on its own object, kept across scene loads.
/// Music comes from connections, named playlists of clip names set on the component ("title",
/// "menu", "game", "boss", "dialogue"); the current song loops until Next or another connection.
/// Effects are clips by name, played on pooled sources; a source is reused once it has stopped.
/// </summary>
public class SoundManager : MonoBehaviour
{
	[Serializable]
	public class SoundConnection
	{
		public string name;
		public List<string> songs = new List<string>();
	}

	public List<SoundConnection> soundConnections = new List<SoundConnection>();

	public static float volumeMusic = 1f;
	/// <summary>
	/// Effects play at their requested volume times this.
	/// </summary>
	public static float volumeSFXMultiplier = 1f;

	private static bool musicMuted;
	private static bool sfxMuted;
	private static SoundManager instance;
	private static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	private static Dictionary<string, AudioSource> startedThisFrame = new Dictionary<string, AudioSource>();

	private AudioSource music;
	private SoundConnection currentConnection;
	private int currentSong;
	private List<AudioSource> sfxSources = new List<AudioSource>();

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return instance;
		}
	}

	/// <summary>
	/// No sound files ship with the game, so every clip name gets a blank one-second clip.
	/// </summary>
	private static AudioClip getClip(string clipName)
	{
		AudioClip clip;
		if (!clips.TryGetValue(clipName, out clip))
		{
			clip = AudioClip.Create(clipName, 44100, 1, 44100, false);
			clips.Add(clipName, clip);
		}
		return clip;
	}

	private AudioSource getFreeSource()
	{
		foreach (AudioSource source in sfxSources)
		{
			if (!source.isPlaying)
			{
				return source;
			}
		}
		AudioSource newSource = gameObject.AddComponent<AudioSource>();
		sfxSources.Add(newSource);
		return newSource;
	}

	/// <summary>
	/// Plays the effect clip named id. unique hands back the source already playing that clip, if
	/// any; oncePerFrame hands back the one started this frame, so a burst of calls sounds once.
	/// priority would keep the sound when too many play at once; with no sound device nothing is
	/// ever dropped, so it changes nothing here.
	/// </summary>
	public static AudioSource playSound(string id, float volume = 1f, float pan = 0f, bool loop = false, bool unique = false, bool oncePerFrame = false, bool priority = false)
	{
		AudioSource source;
		if (oncePerFrame && startedThisFrame.TryGetValue(id, out source))
		{
			return source;
		}
		if (unique)
		{
			foreach (AudioSource playing in Instance.sfxSources)
			{
				if (playing.isPlaying && playing.clip.name == id)
				{
					return playing;
				}
			}
		}
		source = PlaySFX(getClip(id), loop, 0f, volume, 1f, default(Vector3), null, SoundDuckingSetting.NO_DUCKING, 0f, 1f);
		source.panStereo = pan;
		startedThisFrame[id] = source;
		return source;
	}

	public static AudioSource PlaySFX(string clipName, bool looping = false, float delay = 0f, float volume = 1f)
	{
		return PlaySFX(getClip(clipName), looping, delay, volume, 1f, default(Vector3), null, SoundDuckingSetting.NO_DUCKING, 0f, 1f);
	}

	/// <summary>
	/// The game is 2D, so location is not used; every caller plays at once without ducking.
	/// </summary>
	public static AudioSource PlaySFX(AudioClip clip, bool looping, float delay, float volume, float pitch, Vector3 location, Action runOnEndFunction, SoundDuckingSetting duckingSetting, float duckVolume, float duckPitch)
	{
		AudioSource source = Instance.getFreeSource();
		source.clip = clip;
		source.loop = looping;
		source.volume = volume * volumeSFXMultiplier;
		source.pitch = pitch;
		source.panStereo = 0f;
		source.mute = sfxMuted;
		source.Play();
		return source;
	}

	public static void StopSFX()
	{
		foreach (AudioSource source in Instance.sfxSources)
		{
			source.Stop();
		}
	}

	/// <summary>
	/// Starts the first song of the named connection; with restart false a connection that is
	/// already playing goes on. A name with no connection stops the music.
	/// </summary>
	public static void PlayConnection(string connectionName, bool restart = true)
	{
		SoundManager manager = Instance;
		if (!restart && manager.currentConnection != null && manager.currentConnection.name == connectionName)
		{
			return;
		}
		manager.currentConnection = manager.soundConnections.Find(c => c.name == connectionName);
		manager.currentSong = 0;
		manager.playSong();
	}

	/// <summary>
	/// Skips to the next song of the current connection, wrapping to the first.
	/// </summary>
	public static void Next()
	{
		SoundManager manager = Instance;
		if (manager.currentConnection == null || manager.currentConnection.songs.Count == 0)
		{
			return;
		}
		manager.currentSong = (manager.currentSong + 1) % manager.currentConnection.songs.Count;
		manager.playSong();
	}

	private void playSong()
	{
		if (music == null)
		{
			music = gameObject.AddComponent<AudioSource>();
			music.loop = true;
		}
		if (currentConnection == null || currentConnection.songs.Count == 0)
		{
			music.Stop();
			return;
		}
		music.clip = getClip(currentConnection.songs[currentSong]);
		music.volume = volumeMusic;
		music.mute = musicMuted;
		music.Play();
	}

	/// <summary>
	/// The volume stored under SaveData.volumeX; it sets the music level.
	/// </summary>
	public static void SetVolume(float volume)
	{
		SetVolumeMusic(volume);
	}

	public static void SetVolumeMusic(float volume)
	{
		volumeMusic = volume;
		if (Instance.music != null)
		{
			Instance.music.volume = volume;
		}
	}

	/// <summary>
	/// Applies to effects started from now on; callers that keep a source rescale it themselves.
	/// </summary>
	public static void SetVolumeSFXMultiplier(float multiplier)
	{
		volumeSFXMultiplier = multiplier;
	}

	public static void MuteMusic(bool mute = true)
	{
		musicMuted = mute;
		if (Instance.music != null)
		{
			Instance.music.mute = mute;
		}
	}

	public static void MuteSFX(bool mute = true)
	{
		sfxMuted = mute;
		foreach (AudioSource source in Instance.sfxSources)
		{
			source.mute = mute;
		}
	}

	public static bool IsMusicMuted()
	{
		return musicMuted;
	}

	public static bool IsSFXMuted()
	{
		return sfxMuted;
	}

	/// <summary>
	/// Called once a frame, before the state updates: starts a new frame for oncePerFrame.
	/// </summary>
	public static void clean()
	{
		startedThisFrame.Clear();
	}
}
