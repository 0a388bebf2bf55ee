using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the collider on its object touchable. When a touch goes down, a ray from every enabled
/// on-screen camera through the touch finds the nearest hit per camera, and a detector found that
/// way gets OnTouch once. Lifting the finger over a detector it went down on gives
/// OnTouchAndRelease, and every lift gives the static OnTouchReleaseAnywhere.
/// </summary>
public class UnityInputDetectorBehaviour : MonoBehaviour
{
	public delegate void TouchHandler(UnityInputDetectorTouch touch);
	public event TouchHandler OnTouch;
	public event TouchHandler OnTouchAndRelease;
	public static event TouchHandler OnTouchReleaseAnywhere;

	/// <summary>
	/// False: the nearest collider of any kind takes the touch, so one without a detector blocks
	/// it. True: colliders without a detector are looked through.
	/// </summary>
	public static bool considerOnlyColliderWithScriptAttached = false;

	/// <summary>
	/// Only ToggleInputHandling changes it; a level load leaves it as it is.
	/// </summary>
	private static bool inputEnabled = true;

	private static int handledFrame = -1;

	/// <summary>
	/// The detectors the finger went down on, kept for OnTouchAndRelease.
	/// </summary>
	private static List<UnityInputDetectorBehaviour> touchedDetectors = new List<UnityInputDetectorBehaviour>();

	/// <summary>
	/// Input is single-touch (InputChecker reads the first touch or the mouse), so there is one
	/// finger.
	/// </summary>
	private const int fingerId = 0;

	public static void ToggleInputHandling(bool enabled) {
		inputEnabled = enabled;
	}

	/// <summary>
	/// The first detector to update in a frame handles the touch for all of them. Detectors are
	/// found through the colliders hit, so ones added or removed at run time take part at once.
	/// </summary>
	private void Update() {
		if (handledFrame == Time.frameCount || !inputEnabled) {
			return;
		}
		handledFrame = Time.frameCount;

		List<UnityInputDetectorTouch> touches;
		if (InputChecker.GetTouchDown()) {
			touchedDetectors = FindTouchedDetectors(out touches);
			// A handler may switch input off (a scene load); the rest of the touch is dropped then.
			for (int i = 0; i < touchedDetectors.Count && inputEnabled; i++) {
				if (touchedDetectors[i].OnTouch != null) {
					touchedDetectors[i].OnTouch(touches[i]);
				}
			}
		}

		if (InputChecker.GetTouchUp()) {
			List<UnityInputDetectorBehaviour> detectors = FindTouchedDetectors(out touches);
			for (int i = 0; i < detectors.Count && inputEnabled; i++) {
				if (touchedDetectors.Contains(detectors[i]) && detectors[i].OnTouchAndRelease != null) {
					detectors[i].OnTouchAndRelease(touches[i]);
				}
			}
			touchedDetectors.Clear();

			if (inputEnabled && OnTouchReleaseAnywhere != null) {
				UnityInputDetectorTouch release = new UnityInputDetectorTouch();
				release.fingerId = fingerId;
				OnTouchReleaseAnywhere(release);
			}
		}
	}

	/// <summary>
	/// Camera.main is cast first, so a detector seen by several cameras gets the main camera's hit
	/// point. Cameras that draw into a texture are not on screen and are skipped. Each detector's
	/// touch is at the same index in touches.
	/// </summary>
	private static List<UnityInputDetectorBehaviour> FindTouchedDetectors(out List<UnityInputDetectorTouch> touches) {
		List<UnityInputDetectorBehaviour> detectors = new List<UnityInputDetectorBehaviour>();
		touches = new List<UnityInputDetectorTouch>();

		List<Camera> cameras = new List<Camera>(Camera.allCameras);
		if (Camera.main != null) {
			cameras.Remove(Camera.main);
			cameras.Insert(0, Camera.main);
		}

		foreach (Camera camera in cameras) {
			if (camera.targetTexture != null) {
				continue;
			}

			Ray ray = camera.ScreenPointToRay(InputChecker.GetTouchPosition());
			UnityInputDetectorBehaviour nearest = null;
			Vector3 point = Vector3.zero;
			float nearestDistance = Mathf.Infinity;
			foreach (RaycastHit hit in Physics.RaycastAll(ray, Mathf.Infinity, ~0)) {
				UnityInputDetectorBehaviour detector = hit.collider.GetComponent<UnityInputDetectorBehaviour>();
				if (detector != null && !detector.enabled) {
					detector = null;
				}
				if (considerOnlyColliderWithScriptAttached && detector == null) {
					continue;
				}

				if (hit.distance < nearestDistance) {
					nearestDistance = hit.distance;
					nearest = detector;
					point = hit.point;
				}
			}

			if (nearest != null && !detectors.Contains(nearest)) {
				UnityInputDetectorTouch touch = new UnityInputDetectorTouch();
				touch.fingerId = fingerId;
				touch.worldPosition = point;
				detectors.Add(nearest);
				touches.Add(touch);
			}
		}

		return detectors;
	}
}
