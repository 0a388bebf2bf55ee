/*
 * Pans this object along x while the player drags, and SwapPageChecker picks the final page on
 * release. Update starts a drag only when a touch lands on a SwapPageTouchPanel, follows the
 * finger while it is held, and ends the drag on release. LateUpdate then clamps x between the
 * limit positions. ChangeLeftDragLimit and ChangeRightDragLimit replace those limits with other
 * marker positions.
 */
using UnityEngine;

public class SwapPageDragChecker : MonoBehaviour {

	[SerializeField]
	private SwapPageChecker checker;
	[SerializeField]
	private Transform leftLimit;
	[SerializeField]
	private Transform rightLimit;
	[SerializeField]
	private Transform addOnLeftLimit;
	[SerializeField]
	private Transform tasteRightLimit;
	
	public bool enable;
	
	private bool onTouch;
	
	private Vector3 startTouchPosition;
	private Vector3 startPosition;
	private Vector3 startMousePosition;
	
	private float distanceToCamera;
	
	private Vector3 leftLimitPosition;
	private Vector3 rightLimitPosition;
	
	void Start(){
		leftLimitPosition = leftLimit.position;
		rightLimitPosition = rightLimit.position;
		distanceToCamera = Vector3.Distance(transform.position, Camera.main.transform.position);
	}
	
	void Update(){
		if(enable) {
			if(InputChecker.GetTouchDown()) {
				Vector3 touchPosition;
				if(CheckInput(out touchPosition)){
					OnTouch(touchPosition);
				}
			}else if(onTouch){
				if(InputChecker.GetTouchUp()) {
					OnRelease();
				}else{
					MoveCamera();
				}
			}
		}
	}
	
	void LateUpdate() {
		if(enable){
			LimitPosition();
		}
	}
	
	void LimitPosition(){
		if(transform.position.x < leftLimitPosition.x){
			// Clamping copies the whole limit position, so y and z snap to the marker as well.
			transform.position = leftLimitPosition;
		}
		if(transform.position.x > rightLimitPosition.x){
			transform.position = rightLimitPosition;
		}
	}
	
	void OnTouch(Vector3 touchPosition) {
		onTouch = true;
		checker.OnCheckStart();
		startTouchPosition = touchPosition;
		// The drag starts from the checker's position, not this object's. MoveCamera adds the
		// finger offset to it and writes the result onto this transform.
		startPosition = checker.transform.position;
		startMousePosition = InputChecker.GetTouchPosition();

	}
	
	void OnRelease(){
		checker.OnCheckFinish();
		onTouch = false;
	}
	
	bool CheckInput(out Vector3 touchPosition) {
		touchPosition = Vector3.zero;
		Ray ray = Camera.main.ScreenPointToRay(InputChecker.GetTouchPosition());
		RaycastHit hitInfo;
		// Casts up to 30 units, against the raycastreceiver layer only.
		if(Physics.Raycast(ray, out hitInfo, 30, (1 << LayerMask.NameToLayer("raycastreceiver")))){
			if(hitInfo.collider.GetComponent<SwapPageTouchPanel>() != null){
				touchPosition = hitInfo.point;
				return true;
			}
		}
		return false;
	}

	void MoveCamera(){
		Vector3 mousePosition = InputChecker.GetTouchPosition();
		// Both screen points are projected at the depth saved in Start, so finger travel becomes a
		// world offset at this object's distance. Only the x part is then kept.
		Vector3 dragOffset = Camera.main.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y,distanceToCamera)) - Camera.main.ScreenToWorldPoint(new Vector3(startMousePosition.x, startMousePosition.y, distanceToCamera));
		dragOffset.y = dragOffset.z = 0;
		
		Vector3 targetPosition = startPosition + dragOffset;
		transform.position = targetPosition;
	}
	
	public void ChangeLeftDragLimit(){
		leftLimitPosition = addOnLeftLimit.position;
	}
	
	public void ChangeRightDragLimit(){
		rightLimitPosition = tasteRightLimit.position;
	}
	
	void OnApplicationPause(bool pauseStatus){
		// Resuming the app ends any drag, which also starts the checker's settle move.
		if(!pauseStatus){
			OnRelease();
		}
	}
	
}
