/*
 * Copies the main camera's field of view onto this camera every frame.
 */
using UnityEngine;

public class BlenderCamera : MonoBehaviour {
	private Camera mainCamera;
	
	void Start(){
		mainCamera = Camera.main;
	}

	void Update () {
		camera.fieldOfView = mainCamera.fieldOfView;
	}
}
