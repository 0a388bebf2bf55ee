using UnityEngine;

public class InputChecker{
	public static bool GetTouchDown(){
		bool press = false;
#if UNITY_ANDROID && !UNITY_EDITOR
		if(Input.touchCount > 0){
			press = Input.touches[0].phase == TouchPhase.Began;
		}
#else
		press = Input.GetMouseButtonDown(0);
#endif
		return press;
	}
	
	public static bool GetTouchUp(){
		bool release = false;
#if UNITY_ANDROID && !UNITY_EDITOR
		if(Input.touchCount > 0){
			release = Input.touches[0].phase == TouchPhase.Ended;
		}
#else
		release = Input.GetMouseButtonUp(0);
		
#endif
		return release;
	}
	
	public static Vector3 GetTouchPosition(){
		Vector3 touchPosition = Vector3.zero;
#if UNITY_ANDROID && !UNITY_EDITOR
		if(Input.touchCount > 0){
			touchPosition = Input.touches[0].position;
		}
#else
		touchPosition = Input.mousePosition;
#endif
		return touchPosition;
	}
}
