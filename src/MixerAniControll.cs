/*
 * Plays three mixer clips in order as load progress crosses 0.3 and 0.6. Flags record which stage
 * ran, so a jump past a threshold first queues the earlier clips.
 */
using UnityEngine;

public class MixerAniControll : MonoBehaviour {

	private bool	ifFirstStatePlayed;
	private bool	ifSecondStatePlayed;
	private bool	ifThirdStatePlayed;
	
	private void Start(){
	CustomLoader.OnLoadingProgress += OnLoadingProgress;
	}
	
	private void Update(){
	}

	private void OnLoadingProgress(float progress) {
		Debug.Log("Progress"+progress);
		// Progress of exactly 0 falls in no range, so nothing plays.
		if(progress > 0 && progress < 0.3f) {
			animation.PlayQueued("MixerAniState1", QueueMode.PlayNow);
			ifFirstStatePlayed = true;
		} else if (progress >= 0.3f && progress < 0.6f) {
			if(!ifFirstStatePlayed) {
				animation.PlayQueued("MixerAniState1", QueueMode.PlayNow);
				animation.PlayQueued("MixerAniState2", QueueMode.CompleteOthers);
		} else {
			animation.PlayQueued("MixerAniState2", QueueMode.CompleteOthers);
			}
				ifSecondStatePlayed = true;
	} else if (progress >= 0.6f && progress < 1f) {
			// A first callback at 0.7 with no earlier stage played queues all three clips: state 1
			// now, then 2 and 3 each after the others complete.
			if(!ifSecondStatePlayed) {
				animation.PlayQueued("MixerAniState1", QueueMode.PlayNow);
				animation.PlayQueued("MixerAniState2", QueueMode.CompleteOthers);
				animation.PlayQueued("MixerAniState3", QueueMode.CompleteOthers);
		} else{
				animation.PlayQueued("MixerAniState3", QueueMode.CompleteOthers);
			}
				ifThirdStatePlayed = true;
			}
			// CustomLoader always ends with exactly 1f. This branch catches loads whose polled
			// progress never reached the 0.6 to 1 range.
			if(progress == 1f && !ifThirdStatePlayed) {
				animation.PlayQueued("MixerAniState1", QueueMode.PlayNow);
				animation.PlayQueued("MixerAniState2", QueueMode.CompleteOthers);
				animation.PlayQueued("MixerAniState3", QueueMode.CompleteOthers);
				Debug.Log ("PlayAllTheAni");
				}
		
	}
	
	private void OnDestroy () {
		CustomLoader.OnLoadingProgress -= OnLoadingProgress;
	}
	
	
	
}
