// Stand-in for the Unity engine's sound: nothing is heard. An AudioSource plays its clip for the clip's length
// (looping if asked) and keeps its volume, pitch and time, so the game's sound logic runs as on a device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float clipLength;

		/// <summary>Host hook: a clip of that name and length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		[NonSerialized] bool playing;
		[NonSerialized] float playTime;
		[NonSerialized] bool startSet;
		[NonSerialized] List<float> oneShots = new List<float>();

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;

		/// <summary>Host hook: how many times Play or PlayOneShot has started a sound.</summary>
		public int playCount { get; private set; }

		public bool isPlaying { get { return playing || oneShots.Count > 0; } }

		public float time
		{
			get { return playing ? playTime : 0f; }
			set { playTime = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length); startSet = !playing; }
		}

		public void Play()
		{
			if (clip == null) return;
			if (!startSet) playTime = 0;
			startSet = false;
			playing = true;
			playCount++;
		}

		public void Stop()
		{
			playing = false;
			playTime = 0;
			startSet = false;
			oneShots.Clear();
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) return;
			oneShots.Add(clip.length);
			playCount++;
		}

		internal override bool HasEngineUpdate { get { return true; } }

		internal override void EngineUpdate(float deltaTime)
		{
			if (!awoken || !enabled) return;
			float dt = deltaTime * Math.Abs(pitch);
			for (int i = oneShots.Count - 1; i >= 0; i--)
			{
				oneShots[i] -= dt;
				if (oneShots[i] <= 0) oneShots.RemoveAt(i);
			}
			if (!playing || clip == null) return;
			playTime += dt;
			if (playTime < clip.length) return;
			if (loop && clip.length > 0) playTime %= clip.length;
			else Stop();
		}
	}
}
