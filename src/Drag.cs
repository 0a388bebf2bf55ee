using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves its object under a finger, from StartDragging until StopDragging. With drag colliders the
/// object goes where the camera's ray through the finger meets the nearest of them (it stays put
/// while the finger is off them); without, it keeps the depth it had from the camera when the drag
/// started.
/// </summary>
public class Drag : MonoBehaviour
{
	public delegate void DragHandler(Drag drag);
	public event DragHandler OnDragStart;
	public event DragHandler OnDragEnd;

	/// <summary>
	/// When set, a touch on the UnityInputDetectorBehaviour of this object starts the drag with
	/// Camera.main, and lifting the finger stops it.
	/// </summary>
	public bool autoStartAndStop = true;
	public List<Collider> colliders = new List<Collider>();

	private bool dragging = false;
	private bool fingerDown = false;
	private Camera dragCamera;
	private float depth;

	private void Start() {
		UnityInputDetectorBehaviour detector = GetComponent<UnityInputDetectorBehaviour>();
		if (detector != null) {
			detector.OnTouch += HandleOnTouch;
		}
	}

	private void HandleOnTouch(UnityInputDetectorTouch touch) {
		if (autoStartAndStop && enabled) {
			StartDragging(touch.fingerId, Camera.main);
		}
	}

	/// <summary>
	/// Input is single-touch (InputChecker reads the first touch), so the finger named is the one
	/// InputChecker reports. OnDragStart is raised only when the object was not already dragged.
	/// </summary>
	public void StartDragging(int fingerId, Camera camera) {
		dragCamera = camera;
		depth = camera.WorldToScreenPoint(transform.position).z;
		fingerDown = true;

		if (!dragging) {
			dragging = true;
			if (OnDragStart != null) {
				OnDragStart(this);
			}
		}
	}

	/// <summary>
	/// Does nothing when not dragging, so an OnDragEnd handler may call it again.
	/// </summary>
	public void StopDragging() {
		if (dragging) {
			dragging = false;
			fingerDown = false;
			if (OnDragEnd != null) {
				OnDragEnd(this);
			}
		}
	}

	/// <summary>
	/// The object follows the finger up to and including the frame it lifts; after that it waits
	/// for StopDragging unless autoStartAndStop stops it here.
	/// </summary>
	private void Update() {
		if (!dragging || !fingerDown) {
			return;
		}

		Follow();

		if (InputChecker.GetTouchUp()) {
			fingerDown = false;
			if (autoStartAndStop) {
				StopDragging();
			}
		}
	}

	private void Follow() {
		Vector3 touchPosition = InputChecker.GetTouchPosition();

		if (colliders.Count == 0) {
			touchPosition.z = depth;
			transform.position = dragCamera.ScreenToWorldPoint(touchPosition);
			return;
		}

		Ray ray = dragCamera.ScreenPointToRay(touchPosition);
		float nearestDistance = Mathf.Infinity;
		foreach (RaycastHit hit in Physics.RaycastAll(ray, Mathf.Infinity, ~0)) {
			if (hit.distance < nearestDistance && colliders.Contains(hit.collider)) {
				nearestDistance = hit.distance;
				transform.position = hit.point;
			}
		}
	}
}
