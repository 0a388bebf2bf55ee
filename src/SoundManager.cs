/*
 * Plays, stops and queries sounds by name across every registered SoundDictionaryContainer.
 * Lookups lower-case the sound name, so container keys must be lower-case to be found. An empty
 * dictionary name searches all containers in registration order and takes the first match.
 * Playback goes through an AudioVolumeControl on the source's GameObject: the volume is set, a
 * fade-in is started, then the source plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
	/// <summary>
	/// Registration order decides which container wins when two hold the same sound name and no
	/// dictionary name is given.
	/// </summary>
	private static List<SoundDictionaryContainer> soundContainers = new List<SoundDictionaryContainer> ();


	public static void RegisterSoundContainer (SoundDictionaryContainer soundContainer)
	{
		if (!soundContainers.Contains (soundContainer))
		{
			soundContainers.Add (soundContainer);
		}
	}

	public static void UnregisterSoundContainer (SoundDictionaryContainer soundContainer)
	{
		if (soundContainers.Contains (soundContainer))
		{
			soundContainers.Remove (soundContainer);
		}
	}

	/// <summary>
	/// Passes -1 as the volume so the maxVolume already set on the AudioVolumeControl is kept.
	/// </summary>
	public static AudioSource PlayWithInspectorVolume (string soundName, string dictionaryName = "", bool loop = false, float fadeInTime = 0f, float pitch = 1f)
	{
		return Play (soundName, dictionaryName, -1f, loop, fadeInTime, pitch, 0);
	}
	
	/// <summary>
	/// Starts startTime seconds into the clip, with no loop and no fade.
	/// </summary>
	public static AudioSource PlayAtTime(string soundName, float startTime, string dictionaryName = "", float volume = -1f)
	{
		return Play(soundName, dictionaryName, volume, false, 0f, 1f, startTime);
	}

	/// <summary>
	/// Returns null both when the sound is already playing and when it is not found. A volume of -1
	/// keeps the current maxVolume; any other value is clamped to 0..1, so 1.5 becomes 1.
	/// </summary>
	public static AudioSource Play (string soundName, string dictionaryName = "", float volume = -1f, bool loop = false, float fadeInTime = 0f, float pitch = 1f, float startTime = 0f)
	{
		AudioSource audioSource = GetAudioSource (soundName, dictionaryName);

		if (IsPlaying(soundName, dictionaryName))
		{
			return null;
		}

		if (audioSource != null)
		{
			AudioVolumeControl audioVolumeControl = audioSource.GetComponent <AudioVolumeControl>();

			if (volume != -1f)
			{
				audioVolumeControl.maxVolume = Mathf.Clamp01 (volume);
			}

			audioVolumeControl.SetRelativeVolume(0.1f); //Explain in AudioVolumeControl why 0.1f
			audioVolumeControl.FadeIn (fadeInTime);
			
			audioSource.loop = loop;
			audioSource.pitch = pitch;
			audioSource.time = startTime;
			
			audioSource.Play ();
		}

		return audioSource;
	}
	
	/// <summary>
	/// Unlike Play, it does not check whether the sound is already playing, so repeated calls
	/// overlap on the same source.
	/// </summary>
	public static void PlayOneShot (string soundName, string dictionaryName = "", float volume = -1f, float fadeInTime = 0f, float pitch = 1f)
	{
		AudioSource audioSource = GetAudioSource (soundName, dictionaryName);

		if (audioSource != null)
		{
			AudioVolumeControl audioVolumeControl = audioSource.GetComponent <AudioVolumeControl>();

			if (volume != -1f)
			{
				audioVolumeControl.maxVolume = Mathf.Clamp01 (volume);
			}

			audioVolumeControl.SetRelativeVolume(0.1f); //Explain in AudioVolumeControl why 0.1f
			audioVolumeControl.FadeIn (fadeInTime);
			
			audioSource.loop = false;
			audioSource.pitch = pitch;
			audioSource.PlayOneShot (audioSource.clip);
		}
	}

	/// <summary>
	/// Acts only on a source that is playing; a fade time of 0.01 s or less stops the sound at
	/// once.
	/// </summary>
	public static void Stop (string soundName, string dictionaryName = "", float fadeOutTime = 0f)
	{
		AudioSource audioSource = GetPlayingAudioSource (soundName, dictionaryName, false);

		if (audioSource != null)
		{
			audioSource.loop = false;

			if (fadeOutTime > 0.01f)
			{
				// Le fading devrait se faire au niveau de l'audioSource unique et non de sa référence
				AudioVolumeControl audioVolumeControl = audioSource.GetComponent <AudioVolumeControl>();
				audioVolumeControl.FadeOut (fadeOutTime, false);
			}
			else
			{
				audioSource.Stop ();
			}
		}
	}

	/// <summary>
	/// An empty name stops sources in all containers; a given name stops only the first container
	/// with that name, which is why the loop breaks.
	/// </summary>
	public static void StopAllSoundInDictionary (string dictionaryName = "", float fadeOutTime = 0f)
	{
		foreach (SoundDictionaryContainer container in soundContainers)
		{
			if (dictionaryName == string.Empty || container.DictionaryName == dictionaryName)
			{
				foreach (AudioSource audioSource in container.GetSoundDictionary().Values)
				{
					if (audioSource.isPlaying)
					{
						if (fadeOutTime > 0.01f)
						{
							audioSource.GetComponent <AudioVolumeControl>().FadeOut (fadeOutTime, false);
						}
						else
						{
							audioSource.Stop ();
						}
					}
				}

				if (dictionaryName != string.Empty)
				{ break; }
			}
		}
	}
	
	public static bool IsPlaying (string soundName, string dictionaryName)
	{
		AudioSource audioSource = GetPlayingAudioSource (soundName, dictionaryName);

		return audioSource != null;
	}

	/// <summary>
	/// Looks only at the first container whose name matches, and returns false if none matches.
	/// </summary>
	public static bool IsPlayingSound (string dictionaryName)
	{
		bool playing = false;

		foreach (SoundDictionaryContainer container in soundContainers)
		{
			if (container.DictionaryName == dictionaryName)
			{
				foreach (AudioSource audioSource in container.GetSoundDictionary().Values)
				{
					if (audioSource.isPlaying)
					{
						playing = true;
						break;
					}
				}

				break;
			}
		}

		return playing;
	}

	/// <summary>
	/// Returns null when no container holds the name; TryGetValue resets audioSource on a miss, so
	/// a failed container leaves no stale value.
	/// </summary>
	private static AudioSource GetAudioSource (string soundName, string dictionaryName)
	{
		AudioSource audioSource = null;

		foreach (SoundDictionaryContainer container in soundContainers)
		{			
			if ((dictionaryName == string.Empty || container.DictionaryName == dictionaryName) && container.GetSoundDictionary().TryGetValue(soundName.ToLower(), out audioSource))
			{
				break;
			}
		}

		return audioSource;
	}
	
	/// <summary>
	/// Uses the same lookup as GetAudioSource, but returns null for a source that is found but not
	/// playing.
	/// </summary>
	private static AudioSource GetPlayingAudioSource (string soundName, string dictionary, bool includeFading = true)
	{
		AudioSource audioSource = GetAudioSource (soundName, dictionary);

		if (audioSource != null)
		{
			if (!audioSource.isPlaying)
			{
				audioSource = null;
			}
		}

		return audioSource;
	}
}
