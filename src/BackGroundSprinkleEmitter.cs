/*
 * Starts this object's particle system on request and stops it ten seconds after the most recent
 * request.
 */
using UnityEngine;

public class BackGroundSprinkleEmitter : MonoBehaviour {

    [SerializeField]
    private SprinkleType type;
    public SprinkleType Type
    {
        get
        {
            return type;
        }
    }

    public void StartEmit()
    {
        if (!particleSystem.isPlaying)
        {
            particleSystem.Play();

        }
        // Each call cancels the pending stop, so repeated calls keep extending the emission.
        CancelInvoke();
        Invoke("StopEmit", 10f);
    }

    public void StopEmit()
    {
        particleSystem.Stop();
    }

}
