/*
 * Coin piece that flies to a point with physics off, then falls under gravity once it arrives.
 */
using UnityEngine;


public class CashCoin : MonoBehaviour {

    [SerializeField]
    private CashType cashType;

    public void EnablePhysics()
    {
        collider.enabled = true;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
    }

    public void DisablePhysics()
    {
        collider.enabled = false;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
    }

    /// <summary>
    /// After delay seconds it moves linearly for 0.3 s, and then EnablePhysics runs by name so the
    /// coin drops where it landed.
    /// </summary>
    public void FlyTo(Vector3 position, float delay)
    {
        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.onComplete = "EnablePhysics";
        tweenParams.easeType = LeanTweenType.linear;
        tweenParams.delay = delay;
        LeanTween.move(gameObject, position, 0.3f, tweenParams.ToHash());
    }
}
