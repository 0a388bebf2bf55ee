/*
 * Kitchen scene that links the container to the blender and starts the music. When the container
 * reports it is disabled, the camera focuses and the kitchen pager is set. KitchenSceneDone plays
 * a sound, hides Done, finishes the taste, and 1.5 seconds later goes to ShowNewTasteScene. Back
 * returns to the shop.
 */
using UnityEngine;


public class KitchenScene : GameScene
{
	[SerializeField] private SwapPageDragChecker dragChecker;
	[SerializeField] private Camera focusCamera;

	Blender blender;
	KitchenContainer container;

	public override void InitializeScene()
	{
		blender = GetComponentInChildren<Blender>();
		container = GetComponentInChildren<KitchenContainer>();
		StuffInBlender.stuffInBlenderRenderQueue = 3002;

		// The blender must already be fetched, because the container is initialized with it.
		container.Initialize(blender);

		SoundManager.Play("music", "kitchen", 1f, true, 2f);
		IcecreamSoundEffectHelper.Initialize();
	}

	public override void StartScene()
	{
		InGameUI.HideUIButton(UIButtonType.Home, false);
		InGameUI.ShowUIButton(UIButtonType.Back);
	}

	public void OnContainerDisable()
	{
		FocusCamera();
	}

	void FocusCamera()
	{
		InGameUI.GetPageHelper().Initialize(PaginaterType.Kitchen, 0);
		CameraHelper.MoveCamera(Camera.main, focusCamera, 1f);
	}

	public void KitchenSceneDone()
	{
		SoundManager.PlayOneShot("done", "ui");
		InGameUI.HideUIButton(UIButtonType.Done, false);
		container.NewTasteDone();
		
		Invoke("GoToShowTasteScene", 1.5f);
	}
	
	public override void OnUIButtonTouch(UIButtonType type)
	{
		// Base handling runs first; Home also disables the page drag checker.
		base.OnUIButtonTouch(type);
		
		switch (type)
		{
			case UIButtonType.Home:
				dragChecker.enabled = false;
				break;
			case UIButtonType.Back:
				BackToShop();
				break;
		}
	}
	
	void GoToShowTasteScene()
	{
		SceneStepManager.GoToScene(SceneType.ShowNewTasteScene, 1f);
		InGameUI.HideUIButton(UIButtonType.Home, false);
	}
	
	void BackToShop()
	{
		SceneStepManager.GoToScene(SceneType.IcecreamScene);
	}
}
