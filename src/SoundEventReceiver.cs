/*
 * Plays a named sound as a one-shot, searching every registered dictionary.
 */
using UnityEngine;

public class SoundEventReceiver : MonoBehaviour
{
	private void OnSoundEvent(string soundName)
	{
		SoundManager.PlayOneShot (soundName);
	}
}
