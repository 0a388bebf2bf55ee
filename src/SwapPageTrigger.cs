/*
 * Page marker for SwapPageChecker; DisableTrigger switches off its collider.
 */
using UnityEngine;

public class SwapPageTrigger : MonoBehaviour {
	
	public void DisableTrigger(){
		collider.enabled = false;
	}
}
