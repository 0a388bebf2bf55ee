/*
 * Shows a newly unlocked taste. Setup moves the taste object to the show position over one second,
 * and start shows the background and goes to the bake-texture scene one second later.
 */
using UnityEngine;

public class ShowNewTasteScene : GameScene
{
    [SerializeField]
    private NewTaste taste;

    [SerializeField]
    private ShowNewTasteBackGround backGround;

    [SerializeField]
    private Transform showPosition;

    public override void InitializeScene()
    {
        MoveTasteToShowPosition();
    }

    public override void StartScene()
    {
        backGround.Show();

        // Called by name after one second, without waiting for the move tween.
        Invoke("GoToBakeTextureScene", 1f);
    }

    private void MoveTasteToShowPosition()
    {
        var param = new LeanTweenParams();
        param.onComplete = "OnMoveFinish";
        param.onCompleteTarget = gameObject;

        LeanTween.move(taste.gameObject, showPosition.position, 1f, param.ToHash());
    }

    private void OnMoveFinish()
    {
    }

    private void GoToBakeTextureScene()
    {
        SceneStepManager.GoToScene(SceneType.BakeTextureScene);
    }
}
