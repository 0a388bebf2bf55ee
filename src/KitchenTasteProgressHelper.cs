/*
 * Shows a fill level by scrubbing the deplet animation, where progress 1 maps to its start and 0
 * maps to 97% of the way through.
 */
using UnityEngine;

public class KitchenTasteProgressHelper : MonoBehaviour {

	[SerializeField]
	private float fullSize;
	[SerializeField]
	private float emptySize;
	[SerializeField]
	private Animation modelAnimation;
	
	public void SetProgress(float progress, float time = 0.5f){
		// Example: progress 0.25 gives (1 - 0.25) × 0.97 = 0.7275.
		float normalizedTime = (1-Mathf.Clamp01(progress))*0.97f;
		if(time > 0){
			PlayAnimation(normalizedTime);
		}else{
			SetAnimationState(normalizedTime);
		}
	}
	
	private float targetTime;
	private float currentTime;
	
	private void PlayAnimation(float normalizedTime){
		targetTime = normalizedTime;
		// Plays forward from the last stopped time until Update sees it pass targetTime; a target
		// behind the current time stops it on the next frame, so only forward moves animate.
		if(!modelAnimation.IsPlaying("deplet")){
			modelAnimation["deplet"].normalizedTime = currentTime;
			modelAnimation.Sample();
			modelAnimation.Play();
		}
	}
	
	private void SetAnimationState(float normalizedTime){
		currentTime = normalizedTime;
		modelAnimation.Play();
		modelAnimation["deplet"].normalizedTime = normalizedTime;
		modelAnimation.Sample();
		modelAnimation.Stop();
	}
	
	void Update () {
		if(modelAnimation["deplet"].normalizedTime > targetTime){
			currentTime = modelAnimation["deplet"].normalizedTime;
			modelAnimation.Stop();
		}
	}
}
