/*
 * Turns animation event names into intro sounds. OnAnimationEvent looks up a public method whose
 * name equals the event name and calls it, so a new sound needs a public method with no parameters
 * and the matching name.
 */
using UnityEngine;

public class IntroSoundHelper : MonoBehaviour, EventReceiver
{
    public void OnAnimationEvent(string eventName)
    {
        // GetMethod(string) finds public methods only. Unknown names, and private helpers such as
        // PlayHippoLaugh2, are silently skipped.
        System.Reflection.MethodInfo mi = GetType().GetMethod(eventName);
        if (mi != null)
        {
            mi.Invoke(this, null);
        }
    }
  
    public void OnPandaWave()
    {
        // Unity's integer Random.Range excludes its maximum, so this picks pandahello1 or
        // pandahello2.
        string soundName = "pandahello" + Random.Range(1, 3);
        SoundManager.PlayOneShot(soundName, "intro");
    }

    public void OnPigLick()
    {
        SoundManager.PlayOneShot("piglick", "intro");
    }

    public void OnHippoLick()
    {
        SoundManager.PlayOneShot("hippolick", "intro");
    }

    public void OnPigHappy()
    {
        SoundManager.PlayOneShot("pighappy", "intro");
    }

    public void OnHippoHappy()
    {
        SoundManager.PlayOneShot("hippohappy", "intro");
    }

    public void OnHippoLaugh()
    {
        SoundManager.PlayOneShot("hippolaugh1", "intro");
        Invoke("PlayHippoLaugh2", 0.7f);
    }

    void PlayHippoLaugh2()
    {
        SoundManager.PlayOneShot("hippolaugh2", "intro");
    }

    public void OnFootHitGround()
    {
        SoundManager.PlayOneShot("foot", "intro", 0.5f);
    }

    public void OnPigSound()
    {
        SoundManager.PlayOneShot("pigsound", "intro");
    }

    public void OnPigJump()
    {
        SoundManager.Play("pigjump", "intro");
    }

    public void OnHippoRun()
    {
        SoundManager.Play("hipporun", "intro");
    }
}
