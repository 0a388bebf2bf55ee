/*
 * Intro scene that applies saved audio settings, starts the intro music and schedules the camera
 * focus and bus sound with Invoke. It sets up the main-screen overlay with a connector that is
 * shared across visits. The start button listens only after OnPandaWave runs, and a touch then
 * leaves for IcecreamScene.
 */
using UnityEngine;
using UnityEngine.Events;

public class IntroScene : GameScene 
{
	[SerializeField] private Camera focusCamera;
	[SerializeField] private float focusDelay;
	[SerializeField] private float busSoundDelay;
	[SerializeField] private ResetButton resetButton;
	[SerializeField] private UnityInputDetectorBehaviour startButton;
	[SerializeField] private IntroBackGround backGround;
	[SerializeField] private IntroStartScreen startScreen;

	/// <summary>
	/// Both fields are static, so the connector and the first-run flag survive scene reloads, and
	/// every visit after the first shows the overlay immediately.
	/// </summary>
	private static IntroIcecreamConnector connector;
	private static bool isFirstRun = true;

	public override void InitializeScene() 
	{
		SetSoundSettings();
		
		SoundManager.Play("music", "intro", 1f, true, 3f);
		InGameUI.HideUIButton(UIButtonType.Home, true);
		InGameUI.GetPageHelper().Initialize(PaginaterType.None, 2);

		Invoke("FocusCamera", focusDelay);
		Invoke("PlayBusComeSound", busSoundDelay);
		
		// The start screen fades only when there is no previous scene, as at launch; otherwise it
		// is disabled at once.
		if (SceneStepManager.GetPreviousSceneType() == SceneType.None)
			startScreen.FadeOut(1.5f);
		else
			startScreen.DisableStartScreen();

		InitializeConnector();

		CsMainScreenOverlay.Initialize(connector);

		if (isFirstRun)
			isFirstRun = false;
		else
			CsMainScreenOverlay.ImmediatelyShowOverlay();
	}

	void SetSoundSettings()
	{
		bool isSoundEnabled = IcecreamSaveDataManager.SoundEnabled;
		bool isMusicEnabled = IcecreamSaveDataManager.MusicEnabled;

		// Each saved flag maps to either full or zero volume.
		AudioVolumeControl.SetSoundVolume(isSoundEnabled ? 1 : 0);
		AudioVolumeControl.SetMusicVolume(isMusicEnabled ? 1 : 0);
	}
	
	void InitializeConnector()
	{
		if (connector == null)
			connector = new IntroIcecreamConnector();
	}
	
	bool animateOutStartPoll()
	{
		return true;
	}

	public override void StartScene() {}
	
	void PlayBusComeSound()
	{
		SoundManager.PlayOneShot("buscome", string.Empty);
	}

	void FocusCamera()
	{
		CameraHelper.MoveCamera(Camera.main, focusCamera, 2f);
	}

	public UnityEvent OnPandaWaveHandle;
	
	void OnPandaWave()
	{
		EnableStartButton();
		OnPandaWaveHandle.Invoke();
		
		if (!CsMainScreenOverlay.IsOverlayOnScreen())
			CsMainScreenOverlay.AnimateInOverlay();
	}
	
	void EnableStartButton()
	{
		startButton.OnTouch += OnStartButtonTouch;
	}
	
	void OnStartButtonTouch(UnityInputDetectorTouch touch)
	{
		// Touches are ignored while the overlay covers the screen, and the music is stopped before
		// the scene changes.
		if (!CsMainScreenOverlay.IsScreenCovering())
		{
			SoundManager.Stop("music", string.Empty);
			SceneStepManager.GoToScene(SceneType.IcecreamScene);
		}
	}
}
