/*
 * Forwards touches from the UnityInputDetectorBehaviour on the same object as OnBallTouch events,
 * but only after EnableTouch and until DisableTouch; touches before EnableTouch are dropped, since
 * enableTouch starts false.
 */
using UnityEngine;

public class IcecreamBallTouchReceiver : MonoBehaviour {

    public delegate void IcacreamBallTouchHandler(UnityInputDetectorTouch touch);
    public event IcacreamBallTouchHandler OnBallTouch;

    private bool enableTouch = false;

    void Start()
    {
        GetComponent<UnityInputDetectorBehaviour>().OnTouch += HandleOnTouch;
    }

    void HandleOnTouch(UnityInputDetectorTouch touch)
    {
        if (enableTouch)
        {
            if (OnBallTouch != null)
            {
                OnBallTouch(touch);
            }
        }
    }

    public void EnableTouch()
    {
        enableTouch = true;
    }

    public void DisableTouch()
    {
        enableTouch = false;
    }
}
