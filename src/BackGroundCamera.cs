/*
 * Copies the main camera's field of view onto this camera every frame, so both views keep the same
 * zoom.
 */
using UnityEngine;

public class BackGroundCamera : MonoBehaviour
{
	void Start () {
	
	}
	
	void Update () {
        GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView;
	}
}
