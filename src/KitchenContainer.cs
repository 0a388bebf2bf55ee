/*
 * Manages a two-page container, taste and add-on, as the blender fills. When the blender reports a
 * taste or add-on limit, that page's containers and triggers are disabled, the drag limit changes
 * and after 0.1 s the view swaps to the other page. Dragging comes back once the swap ends. When
 * the second page is disabled as well, the container tweens out and the current kitchen scene is
 * told. Initialize must run first, since it subscribes to the blender and finds the child
 * checkers.
 */
using UnityEngine;

public class KitchenContainer : MonoBehaviour {
	[SerializeField]
	private SwapPageTrigger[] tasteTriggers;
	[SerializeField]
	private SwapPageTrigger[] addOnTriggers;
	[SerializeField]
	private Transform outPosition;
	[SerializeField]
	private TasteContainerManager containerManager;

	private SwapPageChecker swapPageChecker;
	private SwapPageDragChecker dragChecker;
	
	private Blender blender;
	private bool tasteDisabled;
	private bool addOnDisabled;
	
	public void Initialize(Blender blender){
		
		this.blender = blender;
		blender.OnReachMaxAddOnCount += HandleOnReachMaxAddOnCount;
		blender.OnReachMaxTasteCount += HandleOnReachMaxTasteCount;

		swapPageChecker = GetComponentInChildren<SwapPageChecker>();
		dragChecker = GetComponentInChildren<SwapPageDragChecker>();
		tasteDisabled = false;
		addOnDisabled = false;
		dragChecker.enable = true;
		
		containerManager.LoadData();
	}
	
	public void NewTasteDone(){
		// The first call schedules a swap, and the second finds addOnDisabled set and moves the
		// container out, which cancels that swap.
		DisableAddOnPage();
		DisableTastePage();
		CancelInvoke();
	}

	private void HandleOnReachMaxAddOnCount (){
		DisableAddOnPage();
	}

	private void HandleOnReachMaxTasteCount ()
	{
		DisableTastePage();
	}

	private void DisableAddOnPage(){
		containerManager.DisableAddOnStuffContainers();
		foreach(var trigger in addOnTriggers){
			trigger.DisableTrigger();
		}
		dragChecker.enable = false;
		dragChecker.ChangeLeftDragLimit();
		if(tasteDisabled){
			MoveOutContainer();
		}else{
			addOnDisabled = true;
			Invoke("SwapToTaste", 0.1f);
		}
	}
	
	private void SwapToTaste(){
		swapPageChecker.SwapTo(tasteTriggers[0]);
		// Subscribed after SwapTo; the handler unsubscribes itself, so it runs once per swap.
		swapPageChecker.OnPageSwapFinish += HandleOnPageSwapFinish;
	}
	
	private void HandleOnPageSwapFinish (){
		swapPageChecker.OnPageSwapFinish -= HandleOnPageSwapFinish;
		dragChecker.enable = true;
	}
	
	private void DisableTastePage(){
		containerManager.DisableOriginalTasteContainers();
		foreach(var trigger in tasteTriggers){
			trigger.DisableTrigger();
		}
		dragChecker.enable = false;
		dragChecker.ChangeRightDragLimit();
		if(addOnDisabled){
			MoveOutContainer();
		}else{
			tasteDisabled = true;
			Invoke("SwapToAddOn", 0.1f);
		}
	}
	
	private void SwapToAddOn(){
		swapPageChecker.SwapTo(addOnTriggers[0]);
		swapPageChecker.OnPageSwapFinish += HandleOnPageSwapFinish;
	}
	
	private void MoveOutContainer(){
		CancelInvoke();
		dragChecker.enable = false;
		LeanTweenParams myLeanTweenParams = new LeanTweenParams();
		myLeanTweenParams.easeType = LeanTweenType.easeInBack;
		LeanTween.move(containerManager.gameObject, outPosition.position, 0.5f, myLeanTweenParams.ToHash());
		KitchenScene currentScene = SceneStepManager.GetCurrentScene() as KitchenScene;
		if(currentScene != null){
			currentScene.OnContainerDisable();
		}
	}
}
