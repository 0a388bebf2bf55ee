/*
 * Runs the ice-cream building scene. Initialization sets up the ice cream, containers and sound
 * helper. Start brings in the animal if needed, moves the ice cream in, and turns on camera drag
 * plus touch for syrup, sprinkles and decorations; camera drag waits for the loader's out
 * animation while a load runs. Leaving through Done or GoToKitchen turns those features off before
 * the scene changes.
 */
using UnityEngine;

public class MakeIcecreamScene : ShopScene
{
    [SerializeField]
    private GravityController gravityController;
    [SerializeField]
    private IcecreamContainerManager containerManager;
    [SerializeField]
    private SyrupBottleManager syrupManager;
    [SerializeField]
    private SprinkleBottleManager sprinkleManager;
    [SerializeField]
    private DecorationManager decorationManager;

    public override void InitializeScene()
    {
        Icecream.Instance.Initialize();
        containerManager.Initialize();

        IcecreamSoundEffectHelper.Initialize();
    }

    public override void StartScene()
    {
        // The animal is created and sent walking only when none exists yet; later starts reuse it.
        if (IcecreamAnimalManager.AnimalInstance == null)
        {
            IcecreamAnimalManager.Initialize();
            IcecreamAnimalManager.AnimalInstance.WalkToShop();
        }

        Icecream.Instance.MoveIn();
        if (!CustomLoader.IsLoading())
        {
            EnableCameraDrag();
        }
        else
        {
            CustomLoader.OnLoadAnimationOutComplete+=OnLoadAnimationOutComplete;
        }
        syrupManager.EnableTouch();
        sprinkleManager.EnableTouch();
        decorationManager.EnableTouch();

        // If an ice cream already exists, Done shows right away.
        if (Icecream.Instance.IcecreamMade)
        {
            ShowUIButtonDone();
        }

        gravityController.StartChangeGravity();
    }

    private void OnLoadAnimationOutComplete(CustomLoader loader)
    {
        // Unsubscribes first, so the handler runs once per start.
        CustomLoader.OnLoadAnimationOutComplete-=OnLoadAnimationOutComplete;
        EnableCameraDrag();
    }

    private void EnableCameraDrag()
    {
        CameraDrag.Instance.EnableCameraDrag();
    }

    public void ShowUIButtonDone()
    {
        InGameUI.ShowUIButton(UIButtonType.Done);
    }

    public override void OnUIButtonTouch(UIButtonType type)
    {
        // The base handles Home by saving and going to the intro; here Home also stops camera
        // drag.
        base.OnUIButtonTouch(type);
        switch (type)
        {
            case UIButtonType.Done:
                IcecreamDone();
                break;
            case UIButtonType.Home:
                CameraDrag.Instance.DisableCameraDrag();
                break;
            default:
                break;
        }
    }

    private void IcecreamDone()
    {
        SoundManager.PlayOneShot("done", "shop");

        InGameUI.HideUIButton(UIButtonType.Done, false);

        // Moving balls shrink away before the scene change, which comes after a 2 s delay.
        IcecreamBall.DestroyAllMovingBalls();

        DisableMakeIcecreamFunction();

        GoToEatIcecreamScene();
    }

    private void GoToEatIcecreamScene()
    {
        SceneStepManager.GoToScene(SceneType.EatIcecreamScene, 2f);
    }

    public void GoToKitchen()
    {
        // The page and ice cream data are saved before the features stop.
        RecordShopInfomation();

        DisableMakeIcecreamFunction();

        SoundManager.Stop("music");
        InGameUI.HideUIButton(UIButtonType.Home, false);
        InGameUI.HideUIButton(UIButtonType.Done, false);

        SceneStepManager.GoToScene(SceneType.KitchenScene);
    }

    private void DisableMakeIcecreamFunction()
    {
        containerManager.Stop();

        gravityController.StopChangeGravity();

        CameraDrag.Instance.DisableCameraDrag();
        syrupManager.DisableTouch();
        sprinkleManager.DisableTouch();
        decorationManager.DisableTouch();
    }

}
