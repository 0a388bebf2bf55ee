using UnityEngine;

public class AudioVolumeControl : MonoBehaviour
{
	public float maxVolume = 1f;

	public void SetRelativeVolume(float relativeVolume) { }
	public void FadeIn(float fadeInTime) { }
	public void FadeOut(float fadeOutTime, bool destroy) { }
	public static void SetSoundVolume(float volume) { }
	public static void SetMusicVolume(float volume) { }
}
