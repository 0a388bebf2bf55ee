using UnityEngine;

/// <summary>
/// The touch handed to UnityInputDetectorBehaviour's handlers: the finger and, for a touch on a
/// detector, the world point where the camera's ray hit its collider.
/// </summary>
public class UnityInputDetectorTouch
{
	public int fingerId;
	public Vector3 worldPosition;
}
