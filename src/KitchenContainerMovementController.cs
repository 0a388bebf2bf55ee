/*
 * Animates a container, its brand flap and its lock lid through chained LeanTween callbacks, where
 * each step names the next method to call on this object. Open slides the container to local z 4,
 * then rotates the brand open and raises OnContainerOpen. Close rotates the brand shut, slides the
 * container back to z 0 and raises OnContainerClose. OpenLock slides the lock out 5 units while
 * the brand closes, raises OnLockClose, then reopens the brand and raises OnLockOpen.
 */
using UnityEngine;

public class KitchenContainerMovementController : MonoBehaviour {
	
	public delegate void ContainerControllerHandler();
	public event ContainerControllerHandler OnContainerOpen;
	public event ContainerControllerHandler OnContainerClose;
	public event ContainerControllerHandler OnLockOpen;
	public event ContainerControllerHandler OnLockClose;
	
	[SerializeField]
	private GameObject container;
	[SerializeField]
	private GameObject lockLid;
	[SerializeField]
	private GameObject brand;
	[SerializeField]
	private Transform brandOpenRotation;
	[SerializeField]
	private Transform brandCloseRotation;
	
	private float lockOriginalZ;
	
	void Start(){
		// Recorded in Start; SetLock and SetUnlock both snap the lock back to this z and differ
		// only in whether it is drawn.
		lockOriginalZ = lockLid.transform.localPosition.z;
	}
	
	public void SetLock(){
		lockLid.transform.localPosition = lockLid.transform.localPosition.CopyChangeZ(lockOriginalZ);
		lockLid.renderer.enabled = true;
	}
	
	public void SetUnlock(){
		lockLid.transform.localPosition = lockLid.transform.localPosition.CopyChangeZ(lockOriginalZ);
		lockLid.renderer.enabled = false;
	}
	
	public void OpenLock(){
		LeanTween.moveLocalZ(lockLid, lockOriginalZ+5, 0.6f);
		
		CloseBrand("OnCloseBrandFinish");
	}
	
	private void OnCloseBrandFinish(){
		if(OnLockClose != null){
			OnLockClose();
		}
		
		OpenBrand("OnLockOpenFinish");
	}
	
	private void OnLockOpenFinish(){
		if(OnLockOpen != null){
			OnLockOpen();
		}
	}
	
	public void Close(){
		CloseBrand("HideContainer");
	}
	
	private void CloseBrand(string callBack){
		LeanTweenParams myParams = new LeanTweenParams();
		myParams.onComplete = callBack;
		// Targets this object so the named callbacks resolve here and not on the rotated brand.
		myParams.onCompleteTarget = gameObject;
		myParams.easeType = LeanTweenType.easeInBack;
		LeanTween.rotate(brand, brandCloseRotation.eulerAngles, 0.3f, myParams.ToHash());
	}
	
	private void HideContainer(){
		LeanTweenParams myParams = new LeanTweenParams();
		myParams.onComplete = "OnCloseFinish";
		myParams.onCompleteTarget = gameObject;
		myParams.easeType = LeanTweenType.easeInBack;
		LeanTween.moveLocalZ(container, 0, 0.8f, myParams.ToHash());
	}
	
	private void OnCloseFinish(){
		if(OnContainerClose != null){
			OnContainerClose();
		}
	}
	
	public void Open(){
		LeanTweenParams myParams = new LeanTweenParams();
		myParams.onComplete = "OpenBrand";
		// Passes the name of the final callback to OpenBrand, which is why OpenBrand takes an
		// object and calls ToString on it.
		myParams.onCompleteParams = "OnOpenFinish";
		myParams.onCompleteTarget = gameObject;
		myParams.easeType = LeanTweenType.easeOutBack;
		LeanTween.moveLocalZ(container, 4, 0.8f, myParams.ToHash());
	}
	
	private void OpenBrand(object callBack){
		LeanTweenParams myParams = new LeanTweenParams();
		myParams.onComplete = callBack.ToString();
		myParams.onCompleteTarget = gameObject;
		myParams.easeType = LeanTweenType.easeInBack;
		LeanTween.rotate(brand, brandOpenRotation.eulerAngles, 0.3f, myParams.ToHash());
	}
	
	private void OnOpenFinish(){
		if(OnContainerOpen != null){
			OnContainerOpen();
		}
	}
}
