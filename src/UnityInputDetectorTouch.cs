using UnityEngine;

public class UnityInputDetectorTouch
{
	public int fingerId;
	public Vector3 worldPosition;
}
