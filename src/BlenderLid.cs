/*
 * Rotates the lid between its starting angles and the marker transform's angles with a bouncing
 * tween, plays a sound and raises the open or close event when the tween ends. Open and Close take
 * an optional delay and cancel any pending scheduled call, so the latest request wins, and each
 * new tween cancels a running one.
 */
using UnityEngine;

public class BlenderLid : MonoBehaviour {

    public delegate void BlendLidHandler();
	public event BlendLidHandler OnLidOpen;
	public event BlendLidHandler OnLidClose;

	[SerializeField]
	private Transform lidOpenRotation;
	[SerializeField]
	private float lidOpenTime = 0.5f;
	
	private Vector3 lidCloseEularAngle;
	private Vector3 lidOpenEularAngle;
	
	void Start () {
		// Captured in Start, so the closed pose is whatever rotation the lid has when the scene
		// begins.
		lidCloseEularAngle = this.transform.eulerAngles;
		lidOpenEularAngle = lidOpenRotation.eulerAngles;
	}
	
	public void Open(float delay = 0.0f){
		CancelInvoke();
		Invoke("OpenLid", delay);
	}
	
	private void OpenLid(){
		SoundManager.PlayOneShot("blenderopen");
		
		LeanTween.cancel(this.gameObject);
		LeanTweenParams myLeanTweenParams = new LeanTweenParams();
		myLeanTweenParams.onComplete = "OnOpenFinish";
		myLeanTweenParams.easeType = LeanTweenType.easeOutBounce;
		LeanTween.rotate(this.gameObject, lidOpenEularAngle, lidOpenTime, myLeanTweenParams.ToHash());
		
	}
	
	private void OnOpenFinish(){
		if (OnLidOpen != null) {
			OnLidOpen();
		}
	}
	
	public void Close(float delay = 0.0f){
		CancelInvoke();
		Invoke("CloseLid", delay);
	}
	
	private void CloseLid(){
		SoundManager.PlayOneShot("blenderclose", "kitchen");
		
		LeanTween.cancel(this.gameObject);
		LeanTweenParams myLeanTweenParams = new LeanTweenParams();
		myLeanTweenParams.onComplete = "OnCloseFinish";
		myLeanTweenParams.easeType = LeanTweenType.easeOutBounce;
		LeanTween.rotate(this.gameObject, lidCloseEularAngle, lidOpenTime, myLeanTweenParams.ToHash());
	}
	
	private void OnCloseFinish(){
		if (OnLidClose != null) {
			OnLidClose();
		}
	}
}
