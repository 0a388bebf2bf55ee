using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits next to every AudioSource that SoundManager plays and sets its volume:
/// maxVolume * relative volume * the global sound or music volume.
/// </summary>
public class AudioVolumeControl : MonoBehaviour
{
	/// <summary>
	/// Global volumes, static so they outlive level loads and apply to sources that wake later.
	/// </summary>
	private static float soundVolume = 1f;
	private static float musicVolume = 1f;
	private static List<AudioVolumeControl> controls = new List<AudioVolumeControl>();

	public float maxVolume = 1f;

	/// <summary>
	/// Set in the level on the sources that carry music; they follow the music volume, all
	/// others the sound volume.
	/// </summary>
	public bool isMusic;

	/// <summary>
	/// The fade level, 0..1. SoundManager sets it to 0.1 before every FadeIn, so each play starts
	/// a fresh fade (a fade still running, such as a fade-out that would stop the source, is
	/// ended) from a tenth of maxVolume rather than from silence: the start of the sound is heard
	/// at once and grows from there. With a fade time of 0 the level goes to 1 at once and 0.1 is
	/// never heard.
	/// </summary>
	private float relativeVolume = 1f;
	private float fadeTarget = 1f;
	private float fadeSpeed;
	private bool fadingOut;
	private bool destroyAfterFadeOut;

	void Awake()
	{
		controls.Add(this);
	}

	void OnDestroy()
	{
		controls.Remove(this);
	}

	void Start()
	{
		ApplyVolume();
	}

	/// <summary>
	/// Only a running fade changes the volume from frame to frame; everything else applies it
	/// when it changes.
	/// </summary>
	void Update()
	{
		if (relativeVolume != fadeTarget)
		{
			Step(Time.deltaTime);
		}
	}

	/// <summary>
	/// Sets the fade level at once and ends any fade.
	/// </summary>
	public void SetRelativeVolume(float relativeVolume)
	{
		this.relativeVolume = relativeVolume;
		fadeTarget = relativeVolume;
		fadingOut = false;
		ApplyVolume();
	}

	/// <summary>
	/// Raises the fade level from where it is to 1 over fadeInTime seconds (at once for 0).
	/// </summary>
	public void FadeIn(float fadeInTime)
	{
		fadingOut = false;
		Fade(1f, fadeInTime);
	}

	/// <summary>
	/// Lowers the fade level to 0 over fadeOutTime seconds, then stops the source and, when
	/// destroy is set, destroys its object.
	/// </summary>
	public void FadeOut(float fadeOutTime, bool destroy)
	{
		fadingOut = true;
		destroyAfterFadeOut = destroy;
		Fade(0f, fadeOutTime);
	}

	public static void SetSoundVolume(float volume)
	{
		soundVolume = volume;
		ApplyAll();
	}

	public static void SetMusicVolume(float volume)
	{
		musicVolume = volume;
		ApplyAll();
	}

	private static void ApplyAll()
	{
		foreach (AudioVolumeControl control in controls)
		{
			control.ApplyVolume();
		}
	}

	private void Fade(float target, float time)
	{
		fadeTarget = target;
		if (time > 0f)
		{
			fadeSpeed = Mathf.Abs(target - relativeVolume) / time;
		}
		else
		{
			relativeVolume = target;
		}
		Step(0f);
	}

	private void Step(float deltaTime)
	{
		relativeVolume = Mathf.MoveTowards(relativeVolume, fadeTarget, fadeSpeed * deltaTime);
		ApplyVolume();

		if (fadingOut && relativeVolume == 0f)
		{
			fadingOut = false;
			GetComponent<AudioSource>().Stop();
			if (destroyAfterFadeOut)
			{
				Destroy(gameObject);
			}
		}
	}

	private void ApplyVolume()
	{
		GetComponent<AudioSource>().volume = maxVolume * relativeVolume * (isMusic ? musicVolume : soundVolume);
	}
}
