using UnityEngine;
using System.Collections.Generic;

public class Drag : MonoBehaviour
{
	public delegate void DragHandler(Drag drag);
	public event DragHandler OnDragStart;
	public event DragHandler OnDragEnd;
	public bool autoStartAndStop = true;
	public List<Collider> colliders = new List<Collider>();

	public void StartDragging(int fingerId, Camera camera) { }
	public void StopDragging() { }
}
