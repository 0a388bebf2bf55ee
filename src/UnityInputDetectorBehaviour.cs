using UnityEngine;

public class UnityInputDetectorBehaviour : MonoBehaviour
{
	public delegate void TouchHandler(UnityInputDetectorTouch touch);
	public event TouchHandler OnTouch;
	public event TouchHandler OnTouchAndRelease;
	public static event TouchHandler OnTouchReleaseAnywhere;
	public static bool considerOnlyColliderWithScriptAttached = false;

	public static void ToggleInputHandling(bool enabled) { }
}
