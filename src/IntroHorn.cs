/*
 * Plays the horn's "music" animation and sound once after startSoundTime, and again on each touch
 * unless the screen overlay is covering or music is already playing. 0.8 s later it returns to the
 * idle animation.
 */
using UnityEngine;

public class IntroHorn : MonoBehaviour 
{
    [SerializeField] float startSoundTime;

	// Use this for initialization
	void Start () 
	{
        GetComponent<UnityInputDetectorBehaviour>().OnTouch += HandleOnTouch;
        Invoke("PlayIcecreamMusic", startSoundTime);
	}

    void HandleOnTouch(UnityInputDetectorTouch touch)
    {
        if (!CsMainScreenOverlay.IsScreenCovering() && !animation.IsPlaying("music"))
        {
            PlayIcecreamMusic();
        }
    }

    void PlayIcecreamMusic()
    {
        animation.Play("music");
        SoundManager.PlayOneShot("horn", "intro");
        Invoke("StopMusic", 0.8f);
    }

    void StopMusic()
    {
        animation.Play("idle");
    }
}
