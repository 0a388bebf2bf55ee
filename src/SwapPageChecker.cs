/*
 * Records the SwapPageTrigger this object enters during a drag. When the drag ends, it tweens the
 * object to that trigger, or back to its start if none was entered. OnCheckStart cancels any
 * running tween and resets. OnCheckFinish raises OnPageSwapStart and starts the move. When the
 * tween completes, ClearTrigger raises OnPageSwapFinish and stores the new current page.
 */
using UnityEngine;

public class SwapPageChecker : MonoBehaviour {
	public delegate void SwapPageHandler();
	
	public event SwapPageHandler OnPageSwapStart;
	public event SwapPageHandler OnPageSwapFinish;
	
	private SwapPageTrigger currentTrigger;
	private SwapPageTrigger triggerToSwapTo;
	
	private bool triggered;
	
	private Vector3 startPosition;
	
	void Start(){
		startPosition = transform.position;
	}
	
	void OnTriggerEnter(Collider c){
		// Only the first new trigger entered in each drag is kept.
		if(triggered) return;
		
		SwapPageTrigger trigger = c.GetComponent<SwapPageTrigger>();
		if(trigger != null && trigger != currentTrigger){
			triggerToSwapTo = trigger;
			triggered = true;
		}
	}
	
	public void OnCheckStart(){
		LeanTween.cancel(gameObject);
		ClearTrigger();
	}
	
	public void OnCheckFinish(){
		if(OnPageSwapStart != null) OnPageSwapStart();
		SwapTo(triggerToSwapTo);
	}
	
	public void SwapTo(SwapPageTrigger trigger){
		Vector3 targetPos;
		if(trigger == null ){
			targetPos = startPosition;
		}else{
			targetPos = trigger.transform.position;
		}
		
		LeanTweenParams ltp = new LeanTweenParams ();
        ltp.onComplete = "ClearTrigger"; 
	 
        LeanTween.move (gameObject, targetPos, .15f, ltp.ToHash ());
	}
	
	void ClearTrigger(){
		triggered = false;
		if(OnPageSwapFinish != null) OnPageSwapFinish();
		currentTrigger = triggerToSwapTo;
	}
}
