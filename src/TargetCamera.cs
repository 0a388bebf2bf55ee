/*
 * On Awake, clears this object's tag, removes its AudioListener and disables its camera, logging
 * if it has none.
 */
using UnityEngine;

public class TargetCamera : MonoBehaviour {
	void Awake(){
		gameObject.tag = "Untagged";
		
		if(GetComponent<AudioListener>() != null){
			Destroy(GetComponent<AudioListener>());
		}
		
		if(camera != null){
			camera.enabled = false;
		}else{
			Debug.Log("TargetCamera: no camera attached to "+ gameObject.name);
		}
	}
}
