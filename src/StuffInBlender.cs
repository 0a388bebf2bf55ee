/*
 * An item dragged toward the blender. Initialize sets render queues, scales the item in from zero,
 * and starts a drag with the given finger. A negative finger runs drag start and end at once. On
 * drag end, a raycast from the main camera through the item looks for a Blender. A hit detaches
 * the item and hands it over; a miss lets it fall under physics. Static events tell listeners
 * about drag start and falls.
 */
using UnityEngine;
using System.Collections.Generic;

public class StuffInBlender : MonoBehaviour, DestoryableObject {
	/// <summary>
	/// Shared by all instances and set elsewhere; read when Initialize runs.
	/// </summary>
	public static int stuffInBlenderRenderQueue;
	
	public delegate void StuffInBlenderHandler ();
	public static event StuffInBlenderHandler OnStuffDragStart;
	public static event StuffInBlenderHandler OnStuffFall;
	
	[SerializeField]
	protected Renderer normalRenderer;
	[SerializeField]
	protected Renderer blendRenderer;
	
	private bool draging = false;
	/// <summary>
	/// -1 means no finger owns the item.
	/// </summary>
	private int fingerId = -1;
	
	protected string soundName = string.Empty;
	
	
	private void Awake () {
		this.GetComponent<Drag>().OnDragStart += new Drag.DragHandler (HandleOnDragStart);
		this.GetComponent<Drag>().OnDragEnd += new Drag.DragHandler (HandleOnDragEnd);
		// Disabled so dragging starts and stops only through this class.
		this.GetComponent<Drag>().autoStartAndStop = false;
		
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += new UnityInputDetectorBehaviour.TouchHandler (HandleOnTouchReleaseAnywhere);
	}
	
	
	private void OnDestroy() {
		// Removing a new delegate works, because delegate equality compares target and method.
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= new UnityInputDetectorBehaviour.TouchHandler (HandleOnTouchReleaseAnywhere);
	}
	
	
	public void Initialize (Collider[] dragColliders, int fingerId, string soundName) {
		this.fingerId = fingerId;
		normalRenderer.material.renderQueue = 3010;
		blendRenderer.material.renderQueue = stuffInBlenderRenderQueue;
		ScaleOut();
		this.soundName = soundName;
		this.GetComponent<Drag>().colliders = new List<Collider>(dragColliders);
		OnMoveOutFinish();
	}

	private void ScaleOut() {
		transform.localScale = Vector3.zero;
		LeanTweenParams tweenParams = new LeanTweenParams();
		tweenParams.easeType = LeanTweenType.easeOutBack;
		LeanTween.scale(gameObject, Vector3.one, 0.25f, tweenParams.ToHash());
	}
	
	private void OnMoveOutFinish () {
		if (fingerId < 0) {
			// The handlers ignore their Drag argument, so null is passed.
			HandleOnDragStart(null);
			HandleOnDragEnd(null);
		}
		else {
			this.GetComponent<Drag>().StartDragging (fingerId, Camera.main);
			draging = true;
		}
	}
	
	private void HandleOnTouchReleaseAnywhere (UnityInputDetectorTouch touch) {
		// release
		if (fingerId == touch.fingerId) {
			fingerId = -1;
			if (draging) {
				// Stopping is deferred by one frame's duration through Invoke by name, so
				// StopDraging must keep its name.
				Invoke ("StopDraging", Time.deltaTime);
			}
		}
	}
	
	private void StopDraging () {
		this.GetComponent<Drag>().StopDragging();
	}
	
	private void HandleOnDragStart (Drag drag) {
		if (OnStuffDragStart != null) {
			OnStuffDragStart();
		}
		PlayDragSound();
	}
    
    protected virtual void PlayDragSound() {}
    
	private void HandleOnDragEnd (Drag drag) {
		Blender blender;
		if (OnBlender (out blender)) { // put in blender
			transform.parent = null;
			this.GetComponent<Drag>().enabled = false;
			blender.PutStuffIn (this);
		}
		else {	// fall
			OnReleaseOutOfBlender ();
		}
	}
	
	private void OnReleaseOutOfBlender () {
		blendRenderer.enabled = false;
		
		if (OnStuffFall != null) {
			OnStuffFall();
		}
		
		Fall ();
	}
	
	private bool OnBlender (out Blender blender) {
		blender = null;
			
		bool onBlender = false;
		
		Ray ray = new Ray (Camera.main.transform.position, transform.position - Camera.main.transform.position);
		// Casts 30 units on the "raycastreceiver" layer only. The first returned hit with a
		// Blender wins.
		RaycastHit[] hits = Physics.RaycastAll (ray, 30, 1 << LayerMask.NameToLayer ("raycastreceiver"));
		
		foreach (RaycastHit hit in hits) {
			blender = hit.collider.GetComponent<Blender>();
			
			if (blender != null) {
				onBlender = true;
				break;
			}
		}
		
		return onBlender;
	}
	
	private void Fall () {	
		transform.parent = null;
		// As a trigger, the item passes through colliders while it falls.
		collider.isTrigger = true;
		EnablePhysics (Vector3.zero);
	}
	
	public void EnablePhysics (Vector3 startForce) {
		rigidbody.isKinematic = false;
		rigidbody.AddForce(startForce);
	}
	
	public void DisablePhysics () {
		rigidbody.isKinematic = true;
		collider.enabled = false;
	}
}
