/*
 * Keeps name-to-clip pairs in a serialized list, because Unity does not serialize a Dictionary
 * field, and converts between that list and a Dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundHolder : MonoBehaviour
{
	/// <summary>
	/// Replaces the whole list, in the order the dictionary enumerates its keys.
	/// </summary>
	public void ResetSounds (Dictionary<string, AudioClip> newSounds)
	{
		sounds.Clear ();
		
		foreach (string key in newSounds.Keys)
		{
			SoundDictionary dictionary = new SoundDictionary (key, newSounds [key]);
			sounds.Add (dictionary);
		}
	}

	/// <summary>
	/// Builds a new dictionary on each call; two entries with the same name make Add throw.
	/// </summary>
	public Dictionary<string, AudioClip> GetSounds ()
	{
		Dictionary<string, AudioClip> dictionary = new Dictionary <string, AudioClip>	();

		foreach (SoundDictionary soundDictionary in sounds)
		{
			dictionary.Add (soundDictionary.soundName, soundDictionary.audioClip);
		}

		return dictionary;
	}

	[System.Serializable]
	private class SoundDictionary
	{
		public string soundName;
		public AudioClip audioClip;
		
		public SoundDictionary (string soundName,AudioClip audioClip)
		{
			this.soundName = soundName;
			this.audioClip = audioClip;
		}
	}
	
	[SerializeField] List<SoundDictionary> sounds = new List<SoundDictionary> ();
}
