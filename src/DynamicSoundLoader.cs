/*
 * Turns registered sound containers on or off by their distance to a reference transform, checking
 * one container per frame in turn. Containers enter and leave the static list through
 * RegisterDictionary and UnregisterDictionary, and that list is shared by every loader instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DynamicSoundLoader : MonoBehaviour
{
	[SerializeField] private Transform referenceObject;

	private static List<SoundDictionaryContainer> containers = new List<SoundDictionaryContainer> ();

	private int checkCount;

	private void Start()
	{
		StartCoroutine (DynamicLoad ());
	}

	public static void RegisterDictionary (SoundDictionaryContainer container)
	{
		if (!containers.Contains (container))
		{
			containers.Add (container);
		}
	}

	public static void UnregisterDictionary (SoundDictionaryContainer container)
	{
		if (containers.Contains (container))
		{
			containers.Remove (container);
		}
	}

	private IEnumerator DynamicLoad ()
	{
		while (true)
		{
			// checkCount moves one entry per frame; at the end of the list it goes back to 0, and
			// that frame checks nothing.
			if (checkCount < containers.Count)
			{
				if (IsDistanceInferior (containers[checkCount].transform.position, referenceObject.position, containers[checkCount].LoadingDistance))
				{
					containers[checkCount].ActiveSounds ();
				}
				else
				{
					containers[checkCount].DeactiveSounds ();
				}

				checkCount ++;
			}
			else
			{
				checkCount = 0;
			}

			yield return null; //Load on every loop
		}
	}

	/// <summary>
	/// Compares squared lengths, so with distance 10 an offset of (6, 8, 0) gives 100, which is not
	/// below 100 and counts as out of range.
	/// </summary>
	private bool IsDistanceInferior (Vector3 a, Vector3 b, float distance)
	{
		//Sqr distance : Like LOD distance, it's more optimized
		return (a - b).sqrMagnitude < (distance * distance);
	}
}
