/*
 * Plays the humming sound every 5 to 9 whole seconds. It also plays footstep sounds in response to
 * animation events, which it sends to its own public methods by name.
 */
using UnityEngine;
using System.Reflection;

public class BackGroundSoundHelper : MonoBehaviour, EventReceiver {

    [SerializeField]
    private AudioSource leftFootSound;

    [SerializeField]
    private AudioSource rightFootSound;

    [SerializeField]
    private AudioSource humming;

    void Start () 
    {
        Invoke("PlayHummingSound", Random.Range(5, 10));
	}

    void PlayHummingSound()
    {
        humming.Play();
        Invoke("PlayHummingSound", Random.Range(5, 10));
    }

    public void OnAnimationEvent(string eventName)
    {
        // GetMethod(string) finds public methods only, so an event name must match a public method
        // with no parameters, such as OnLeftFootGrounded. Names that match nothing are ignored.
        MethodInfo method = this.GetType().GetMethod(eventName);
        if (method != null)
        {
            method.Invoke(this, null);
        }
    }

    public void OnLeftFootGrounded()
    {
        // The pitch varies between 0.8 and 1.2, so repeated steps don't sound identical.
        float rand = Random.Range(0.8f, 1.2f);
        leftFootSound.pitch = rand;
        leftFootSound.Play();
    }

    public void OnRightFootGrounded()
    {
        float rand = Random.Range(0.8f, 1.2f);
        rightFootSound.pitch = rand;
        rightFootSound.Play();
    }
}
