/*
 * Shows the blender animation when the target scene is "kitchenlevel" and the ice cream animation
 * otherwise, hiding the other. It then scrubs the chosen animation to match load progress.
 */
using UnityEngine;

public class LoadingAnimationController : MonoBehaviour {
	
	[SerializeField]
	private Animation icecream;
	[SerializeField]
	private Animation blender;

	private bool	ifFirstStatePlayed;
	private bool	ifSecondStatePlayed;
	private bool	ifThirdStatePlayed;
	private Animation loaderAnimaton;
	
	private void Start () {
		CustomLoader.OnLoadingProgress += OnLoadingProgress;
		
		if (CustomLoader.GetLoadingScene() == "kitchenlevel") {
			loaderAnimaton = blender;
			icecream.gameObject.SetActive(false);
		}
		else {
			loaderAnimaton = icecream;
			blender.gameObject.SetActive(false);
		}
	}
	
	private void OnDestroy () {
		CustomLoader.OnLoadingProgress -= OnLoadingProgress;
	}
	
	private void OnLoadingProgress(float progress) {
		if(!loaderAnimaton.IsPlaying("anim")) {
			loaderAnimaton.Play("anim");
		}
		
		// Enabling, setting normalizedTime, sampling and disabling again poses the clip at the
		// progress fraction. The clip never advances on its own.
		loaderAnimaton["anim"].enabled = true;
		loaderAnimaton["anim"].normalizedTime = progress;
		loaderAnimaton.Sample();
		loaderAnimaton["anim"].enabled = false;
	}
}
