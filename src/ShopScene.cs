/*
 * Base for shop scenes. Setup steps do nothing, and the Home button plays a sound, stops music,
 * saves the current page and ice cream data, and goes to the intro scene.
 */
using UnityEngine;

public class ShopScene : GameScene
{
    public override void InitializeScene()
    {
    }
    public override void StartScene()
    {
    }

    public override void OnUIButtonTouch(UIButtonType type)
    {
        if (type == UIButtonType.Home)
        {
            SoundManager.PlayOneShot("home", "ui");
            SoundManager.Stop("music");
            RecordShopInfomation();
            SceneStepManager.GoToScene(SceneType.IntroScene);
        }
    }

    /// <summary>
    /// Saves the camera drag's current sight number as the page id, then records the ice cream.
    /// </summary>
    protected void RecordShopInfomation()
    {
        IcecreamSaveDataManager.currentPageId = CameraDrag.Instance.currentSightNum;
        Icecream.Instance.RecordIcecreamData();
    }
}
