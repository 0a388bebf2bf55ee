/*
 * Destroys the whole object of any rigidbody carrying an IcecreamBall that enters this trigger,
 * reacting to both 2D and 3D physics trigger events.
 */
using UnityEngine;

public class IcecreamBallDestroier : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.attachedRigidbody.GetComponent<IcecreamBall>() != null)
        {
            Destroy(collider.attachedRigidbody.gameObject);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.attachedRigidbody.GetComponent<IcecreamBall>() != null)
        {
            Destroy(collider.attachedRigidbody.gameObject);
        }
    }
}
