/*
 * Turns touches on its child detector into touch, per-frame hold and release events, and plays a
 * blend start, loop and end sound. A touch records its finger id, and only a release of that same
 * finger, anywhere on screen, ends the hold, so sliding off the button keeps it held. Nothing
 * fires until EnableButton is called, and DisableButton releases any hold before it disables.
 */
using UnityEngine;

public class BlenderButton : MonoBehaviour {

	[SerializeField]
	private Renderer buttonRenderer;
	[SerializeField]
	private float hintInterval;
	
	private bool holdButton;
	/// <summary>
	/// Set to -1 after a release; OnRelease also checks holdButton, so a later release that matches
	/// this id does nothing while nothing is held.
	/// </summary>
	private int fingerId;
	private AudioSource startSound;
	private AudioSource endSound;
	public delegate void ButtonHandler();
	public event ButtonHandler OnButtonTouch;
	public event ButtonHandler OnButtonHold;
	public event ButtonHandler OnButtonRelease;
	private bool enable = false;
	private float volume = 0.5f;

	void Start(){
		GetComponentInChildren<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnyWhere;
	}
	
	private void OnDestroy(){
		UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnyWhere;
	}

	void Update () {
		if(enable){
			if(holdButton){
				if(OnButtonHold != null)OnButtonHold();
			}
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch){
		if(!enable)return;
		
		StartSound();
		
		holdButton = true;
		fingerId = touch.fingerId;
		
		if (OnButtonTouch != null) {
			OnButtonTouch();
		}
	}
	
	private void OnTouchReleaseAnyWhere(UnityInputDetectorTouch touch){
		if(!enable)return;
		
		if(touch.fingerId == fingerId){
			OnRelease();
		}
	}
	
	private void OnRelease(){
		if (holdButton){
			holdButton = false;
			fingerId = -1;
			
			StopSound();
			
			if (OnButtonRelease != null) {
				OnButtonRelease();
			}
		}
	}
	
	public void EnableButton(){
		enable = true;
	}
	
	public void DisableButton(){
		OnRelease();
		enable = false;
	}
	
	public void SetTasteCount(int tasteCount){
		// Example: tasteCount 3 gives 0.2 + 0.3 = 0.5 and 8 gives 1.0; the value takes effect on
		// the next StartSound.
		volume = 0.2f + tasteCount * 0.1f;
	}
	
	private void StartSound(){
		if(endSound != null){
			endSound.Stop();
		}
		startSound = SoundManager.Play("blendstart", "kitchen", volume);
		// The loop clip is scheduled one second after the start clip; StopSound cancels it if the
		// release comes sooner.
		Invoke("StartSoundLoop", 1f);
	}
	
	private void StartSoundLoop(){
		SoundManager.Play("blendloop", "kitchen", volume, true);
	}
	
	private void StopSound(){
		float edTime = 0;
		CancelInvoke("StartSoundLoop");
		if(startSound.isPlaying){
			// If the start clip is still playing, 1 minus its elapsed time goes to the end clip's
			// time argument, e.g. 0.6 for a release at 0.4 s; otherwise the loop is stopped and 0
			// is passed.
			edTime = 1f - startSound.time;
			startSound.Stop();
		}else{
			SoundManager.Stop("blendloop", "kitchen");
		}
		endSound = SoundManager.PlayAtTime("blendend", edTime, "kitchen", volume);
	}
	
	public void ShowHint(float delay = 0f){
		if(!LeanTween.isTweening(this.gameObject)){
			// Ping-pongs _Blend from 0 to 1 and back twice, hintInterval per leg, then calls
			// ShowHint again with no delay, so the hint repeats until StopHint cancels it; the
			// isTweening check keeps calls from stacking.
			LeanTween.value(this.gameObject,
							"SetRendererBlend",
							0,
							1f,
							hintInterval, new object[]{
								"loopType", LeanTweenType.pingPong,
								"repeat", 2,
								"delay", delay,
								"onComplete", "ShowHint",
								"onCompleteParam", 0f,
							});
		}
	}
	
	public void StopHint(){
		LeanTween.cancel(this.gameObject);
		SetRendererBlend(0f);
	}
	
	private void SetRendererBlend(float blend){
		blend = Mathf.Clamp01(blend);
		buttonRenderer.material.SetFloat("_Blend", blend);
	}
}
