using UnityEngine;

/// <summary>
/// Android 디바이스의 Back 버튼을 처리하기 위한 클래스입니다.
/// </summary>
public class BackButtonHandler : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) == true) { OnBackButton(); }
    }

    /// <summary>
    /// Back 버튼이 눌렸을때 처리되는 함수임.
    /// </summary>
    private void OnBackButton()
    {
        // Intro화면인 경우에만 종료시키도록 함.
        if (IsIntroScreen() == true && EnableQuitButton() == true)
        {
            Debug.Log("Application Quit");
            Application.Quit();
        }
        else
        {
            InGameUI.OnAndroidBackButtonTouch();
        }
    }

    // 적당한 Scene조건이면 화면을 종료시킨다.
    private bool EnableQuitButton()
    {
        bool enable = false;

        if (CsMainScreenOverlay.IsScreenCovering() == false &&
            CsMainScreenOverlay.IsOnScreenPromoPageOpen() == false)
        {
            enable = true;
        }
        
        return enable;
    }

    // IntroScene인지 체크합니다.
    private bool IsIntroScreen()
    {
        bool isIntroScreen = false;

        // A registered intro scene counts only while no load sequence is running, since the scene
        // may still be registered during a transition.
        IntroScene introScene = SceneStepManager.GetSceneByType(SceneType.IntroScene) as IntroScene;

        if (introScene != null)
        {
            if (CustomLoader.IsLoading() == false)
            {
                isIntroScreen = true;
            }
        }

        return isIntroScreen;
    }
}
