/*
 * Plays the idle animation at the speed set in the inspector.
 */
using UnityEngine;

public class BackGroundTree : MonoBehaviour {

    [SerializeField]
    private float speed;
	void Start () 
    {
        animation["idle"].speed = speed;
        animation.Play("idle");
	}
}
