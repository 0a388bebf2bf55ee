/*
 * Moves this object to the right at a fixed speed and wraps it back to the left limit once it
 * passes the right limit, so it scrolls across the sky forever.
 */
using UnityEngine;

public class BackGroundCloud : MonoBehaviour
{

    [SerializeField]
    private Transform leftLimit;

    [SerializeField]
    private Transform rightLimit;

    [SerializeField]
    private float speed;
    Vector3 newPosition;

    Transform myTransform;

	void Start () 
    {
        myTransform = this.transform;
        newPosition = myTransform.position;
	}
	
	void Update () 
    {
        newPosition.x += (speed * Time.deltaTime);
        if (newPosition.x > rightLimit.position.x)
        {
            // Only x jumps back; y and z keep the values captured in Start.
            newPosition.x = leftLimit.position.x;
        }
        myTransform.position = newPosition;
	}
}
