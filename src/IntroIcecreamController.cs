/*
 * Moves two ice creams onto the panda's hands at pandaTakeIcecreamTime, then onto the pig's and
 * hippo's hands at PandaGiveIcecreamTime. Both times count from Start, not from each other.
 */
using UnityEngine;

public class IntroIcecreamController : MonoBehaviour 
{
    [SerializeField] float pandaTakeIcecreamTime;
    [SerializeField] float PandaGiveIcecreamTime;
    [SerializeField] GameObject icecreamForPig;
    [SerializeField] GameObject icecreamForHippo;
    [SerializeField] Transform pandaLeftHand;
    [SerializeField] Transform pandaRightHand;
    [SerializeField] Transform pigHand;
    [SerializeField] Transform hippoHand;

	// Use this for initialization
	void Start () 
	{
        // Both Invokes are scheduled together. If the give time is the smaller one, the hand-over
        // runs first and the cones end up back in the panda's hands.
        Invoke("AttachToPandaHand", pandaTakeIcecreamTime);
        Invoke("AttachToAnimalHand", PandaGiveIcecreamTime);
	}

    void AttachToPandaHand()
    {
        icecreamForPig.transform.parent = pandaRightHand;
        // Setting parent keeps the world pose, so the local position and rotation are zeroed to
        // snap the cone onto the hand's pivot and orientation.
        icecreamForPig.transform.localPosition = Vector3.zero;
        icecreamForPig.transform.localRotation = Quaternion.identity;

        icecreamForHippo.transform.parent = pandaLeftHand;
        icecreamForHippo.transform.localPosition = Vector3.zero;
        icecreamForHippo.transform.localRotation = Quaternion.identity;
    }

    void AttachToAnimalHand()
    {
        icecreamForPig.transform.parent = pigHand;
        icecreamForPig.transform.localPosition = Vector3.zero;
        icecreamForPig.transform.localRotation = Quaternion.identity;

        icecreamForHippo.transform.parent = hippoHand;
        icecreamForHippo.transform.localPosition = Vector3.zero;
        icecreamForHippo.transform.localRotation = Quaternion.identity;
    }
}
