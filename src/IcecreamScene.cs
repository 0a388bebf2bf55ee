/*
 * After a delay of Time.deltaTime, this starts the shop music, shows Home, and either resumes a
 * saved page or begins a new game. Resuming places the camera and animal at the saved page, clears
 * the saved ids and goes to the make-ice-cream scene. A new game waits for the loader's out
 * animation first.
 */
using UnityEngine;

public class IcecreamScene : ShopScene 
{	
	[SerializeField]
	private IcecreamContainerManager containerManager;
	
	public override void InitializeScene ()
	{
		// The delayed call finds StartIcecreamScene by name, so renaming that method breaks it.
		Invoke ("StartIcecreamScene", Time.deltaTime);
	}
	
	public override void StartScene ()
	{
	}
	
	private void StartIcecreamScene()
	{
		SoundManager.Play("music", "shop", 1, true, 2, 1, 0);
		
		InGameUI.ShowUIButton(UIButtonType.Home);
		
		if (IcecreamSaveDataManager.currentPageId != -1)
		{
			// re-start game
			containerManager.TriggerNewIcecreamHint(IcecreamSaveDataManager.chosenContainerId);
			
			StartFromPage (IcecreamSaveDataManager.currentPageId);

			// Resetting both ids to -1 makes the next entry start a new game.
			IcecreamSaveDataManager.chosenContainerId = -1;
			IcecreamSaveDataManager.currentPageId = -1;
		}
		else
		{
			// start new game
			CameraDrag.Instance.MoveCameraDirectly(0);
			
			CustomLoader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;
			
			
		}
	}
	
	private void OnLoadAnimationOutComplete (CustomLoader loader)
	{
		// Unsubscribing first stops the static event from calling this handler again on later
		// loads.
		CustomLoader.OnLoadAnimationOutComplete -= OnLoadAnimationOutComplete;
		
		if(IcecreamAnimalManager.AnimalInstance == null)
		{
			StartMakeIcecreamScene();
		}
		else
		{
			SceneStepManager.GoToScene(SceneType.MakeIcecreamScene, 0f);
		}
		
	}
	
	private void StartFromPage(int pageId)
	{
		SetCameraDragAtPage (pageId);
		
		SetAnimalAtPage (pageId);
		
		SceneStepManager.GoToScene(SceneType.MakeIcecreamScene, 0f);
	}
	
	private void SetCameraDragAtPage(int pageId)
	{
		CameraDrag.Instance.MoveCameraDirectly(pageId);
	}
	
	private void SetAnimalAtPage(int pageId)
	{
		IcecreamAnimalManager.Initialize();
		
		IcecreamAnimalManager.AnimalInstance.transform.position = AnimalWayPointHelper.GetWindowPosition(pageId);
	}

	
	
	private void StartMakeIcecreamScene()
	{
		SceneStepManager.GoToScene(SceneType.MakeIcecreamScene, 2);
	}
	
}
