using UnityEngine;

public static class CameraHelper
{
	public static event OnStepsCompleted OnCameraMoveFinish;

	public static void MoveCamera(Camera camera, Camera target, float time) { }
}
