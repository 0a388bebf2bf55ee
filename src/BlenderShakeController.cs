/*
 * While the blender button is held, jitters the main camera around where it stood at touch time
 * and plays a shake animation. Release puts the camera back exactly and stops the animation.
 */
using UnityEngine;
using System;

public class BlenderShakeController : MonoBehaviour {
	
	[SerializeField]
	private BlenderButton button;
	[SerializeField]
	private Animation shakeAnimation;

	void Start () {
		button.OnButtonTouch += HandleOnButtonTouch;
		button.OnButtonRelease += HandleOnButtonRelease;
	}
	
	private bool shake;
	private Vector3 startPosition;
	
	private void HandleOnButtonTouch(){
		shake = true;
		startPosition = Camera.main.transform.position;
		
		shakeAnimation.Play();
	}
	
	private void HandleOnButtonRelease(){
		shake = false;
		Camera.main.transform.position = startPosition;
		
		shakeAnimation.Stop();
	}
	
	private Vector3 targetPosition;
	void Update () {
		if(shake){
			targetPosition = startPosition + new Vector3(UnityEngine.Random.Range(-1f,1f),
														 UnityEngine.Random.Range(-1f,1f),
														 UnityEngine.Random.Range(-1f,1f))*0.15f;
			// Each frame moves 20% toward a new random point within 0.15 per axis of the start, so
			// the jitter stays bounded.
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, targetPosition, 0.2f);
		}
	}
}
