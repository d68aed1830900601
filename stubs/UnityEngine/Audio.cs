// Stand-in for the Unity engine's audio (AudioSource, AudioClip, AudioListener): no sound device; a source keeps
// its state and its play position follows the unscaled clock, so isPlaying ends when a non-looping clip would.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public float length => frequency == 0 ? 0f : (float)samples / frequency;
		/// <summary>
		/// The stream flag is ignored here, while Unity uses it to make a streamed clip.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
		/// <summary>
		/// This is only stored and no source here reads it, while setting it in Unity pauses the
		/// playing audio sources.
		/// </summary>
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float startedAt, pausedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float panStereo { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }

		float Elapsed => (paused ? pausedAt : Time.unscaledTime) - startedAt;
		public bool isPlaying => playing && !paused && clip != null && (loop || Elapsed * pitch < clip.length);
		public float time
		{
			get
			{
				if (!playing || clip == null || clip.length <= 0f) return 0f;
				float t = Elapsed * pitch;
				return loop ? t % clip.length : Mathf.Min(t, clip.length);
			}
			set { startedAt = (paused ? pausedAt : Time.unscaledTime) - value / (pitch == 0f ? 1f : pitch); }
		}

		public void Play() { playing = true; paused = false; startedAt = Time.unscaledTime; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing && !paused) { paused = true; pausedAt = Time.unscaledTime; } }
		public void UnPause() { if (paused) { paused = false; startedAt += Time.unscaledTime - pausedAt; } }
	}
}
