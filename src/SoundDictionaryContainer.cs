/*
 * Collects the AudioSources under this object into a dictionary keyed by lowercase name. At
 * startup it registers either with SoundManager or with DynamicSoundLoader, which can switch its
 * sounds on later. ActiveSounds loads a prefab from Resources, copies matching clips onto the
 * sources and starts the looping ones, then registers with SoundManager; DeactiveSounds clears the
 * clips and unregisters. The active flag keeps either call from repeating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// add this file to player object (after player initialized)
public class SoundDictionaryContainer : MonoBehaviour 
{								
	public string DataPath
	{
		get 
		{
			// For example, dataName "forest" gives "soundsdata/forest", a path looked up under a
			// Resources folder.
			return "soundsdata/" + dataName;
		}
	}
	[SerializeField] private string dataName;
	[SerializeField] private string dictionaryName;
	public string DictionaryName 
	{
		get 
		{
			return dictionaryName;
		}
	}

	[SerializeField] private bool registerAudioSourcesOnStart;

	private bool active;

	[SerializeField] private float loadingDistance = 30f;
	public float LoadingDistance
	{
		get 
		{
			return loadingDistance;
		}
	}

	private Dictionary<string, AudioSource> soundsDictionary = new Dictionary<string, AudioSource>();

	void Awake()
	{
		Initialize();
	}

	void OnDestroy()
	{
		DynamicSoundLoader.UnregisterDictionary(this);
		if (registerAudioSourcesOnStart)
		{
			SoundManager.UnregisterSoundContainer(this);
		}
		else
		{
			UnregisterAudioSources();
		}
	}

	private void Initialize()
	{
		if(registerAudioSourcesOnStart)
		{
			SoundManager.RegisterSoundContainer(this);
		}
		else
		{
			DynamicSoundLoader.RegisterDictionary(this);
		}

		AudioSource[] audioSources = GetComponentsInChildren<AudioSource>();
		foreach(AudioSource source in audioSources)
		{
			// If two sources share a name, ignoring case, only the first one found is kept.
			if(!soundsDictionary.ContainsKey(source.name.ToLower()))
				soundsDictionary.Add(source.name.ToLower(), source);
		}
	}

	private void RegisterAudioSources()
	{
		SoundManager.RegisterSoundContainer(this);
		active = true;
	}

	private void UnregisterAudioSources()
	{
		SoundManager.UnregisterSoundContainer(this);
		active = false;
	}

	public Dictionary<string, AudioSource> GetSoundDictionary()
	{
		return soundsDictionary;
	}

	public void ActiveSounds()
	{
		if(!active)
		{

			StartCoroutine("LoadSounds");
			RegisterAudioSources();
		}
	}

	public void DeactiveSounds()
	{
		if(active)
		{
			UnloadSounds();
			UnregisterAudioSources();
		}
	}

	private IEnumerator LoadSounds()
	{
		Debug.Log("sound loaded");
		GameObject soundDataPrefab = Resources.Load(DataPath) as GameObject;
		// Waits one frame between loading the prefab and instantiating it.
		yield return null;

		if(soundDataPrefab == null)
		{
			Debug.LogError("SoundDictionaryContainer(" + gameObject.name + "): no sounds data!");
		}
		else
		{
			GameObject soundData = Instantiate(soundDataPrefab) as GameObject;

			Dictionary<string, AudioClip> clipDictionary = soundData.GetComponent<SoundHolder>().GetSounds();

			foreach(string soundName in soundsDictionary.Keys)
			{
				AudioClip clip;
				// Clip names must match the lowercase keys exactly; a source with no matching clip
				// keeps its current clip.
				if(clipDictionary.TryGetValue(soundName, out clip))
				{
					soundsDictionary[soundName].clip = clip;
					if (soundsDictionary[soundName].loop)
					{
						soundsDictionary[soundName].Play();
					}
				}
			}

			// Only the instantiated copy is removed; the clips it provided stay referenced by the
			// sources.
			DestroyImmediate(soundData);
		}
		StopCoroutine("LoadSounds");
		yield break;
	}

	private void UnloadSounds()
	{
		foreach(AudioSource source in soundsDictionary.Values)
		{
			source.clip = null;
		}
		// Clearing the clips first leaves them unreferenced, so this call can free them.
		Resources.UnloadUnusedAssets();
	}
}
