// Stand-in for the Unity engine (AudioClip, AudioSource, legacy Animation): not Unity's code. No
// sound is made: every play prints "sound NAME", and a source plays for the clip's length in
// unscaled time.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		// The length comes from the WAV header: data bytes / byte rate.
		internal static AudioClip FromWav(byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28), pos = 12;
			while (pos + 8 <= wav.Length)
			{
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (System.Text.Encoding.ASCII.GetString(wav, pos, 4) == "data") return new AudioClip { length = (float)size / byteRate };
				pos += 8 + size + (size & 1);
			}
			return new AudioClip();
		}
	}

	public class AudioSource : Behaviour
	{
		float startedAt, played;
		bool playing;
		AudioClip playingClip;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;

		public bool isPlaying
		{
			get { return playing && playingClip != null && Time.realtimeSinceStartup - startedAt < playingClip.length; }
		}

		/// <summary>Plays the clip, or goes on from where Pause left it.</summary>
		public void Play()
		{
			if (playingClip != clip) played = 0;
			Begin(clip, played);
		}

		public void PlayOneShot(AudioClip oneShot) { Begin(oneShot, 0); }

		public void Pause()
		{
			if (!isPlaying) return;
			played = Time.realtimeSinceStartup - startedAt;
			playing = false;
		}

		public void Stop() { playing = false; played = 0; }

		void Begin(AudioClip c, float from)
		{
			if (c == null) return;
			playingClip = c;
			playing = true;
			startedAt = Time.realtimeSinceStartup - from;
			played = 0;
			Engine.Out.WriteLine("sound " + c.name);
		}
	}

	/// <summary>The legacy animation: it plays for its clip's length, once or looping.</summary>
	public class Animation : Behaviour
	{
		public float length = 1;
		public WrapMode wrapMode;
		float startedAt = -1;

		public bool isPlaying { get { return startedAt >= 0 && (wrapMode == WrapMode.Loop || Time.time - startedAt < length); } }
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }
	}
}
