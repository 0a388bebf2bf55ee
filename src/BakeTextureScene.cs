/*
 * Bakes the ice cream texture for the chosen container and saves that container's data while the
 * scene initializes. One second after the scene starts, it moves on to the ice cream scene.
 */
using UnityEngine;

public class BakeTextureScene : GameScene
{

	[SerializeField]
	private NewTaste taste;
	
	[SerializeField]
	private TasteContainerManager containerManager;
	
	public override void InitializeScene ()
	{
		BakeTexture();
		SaveData();
	}
	
	public override void StartScene ()
	{
		Invoke("GoToShopScene", 1f);
	}
	
	private void BakeTexture()
	{
		string textureName = IcecreamTextureHelper.GetBakedIcecreamTextureNameByContainerId(IcecreamSaveDataManager.chosenContainerId);
		
		BakeTextureHelper helper = GetComponentInChildren<BakeTextureHelper>();
		helper.BakeTexture(textureName);
	}
	
	private void GoToShopScene()
	{
		SceneStepManager.GoToScene(SceneType.IcecreamScene, 0f);
	}
	
	private void SaveData()
	{
		// A negative id means no container is chosen, so nothing is saved, though the texture was
		// still baked with that id.
		if (IcecreamSaveDataManager.chosenContainerId < 0)
			return;
		
		containerManager.SaveData();
		
		IcecreamSaveDataManager.SetDataForOneIcecreamContainer(taste.data);
		IcecreamSaveDataManager.Save();
	}
	
}
