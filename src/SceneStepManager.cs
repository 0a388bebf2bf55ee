/*
 * Keeps one persistent manager that boots the game and moves between scenes. The first instance
 * survives scene loads, loads the UI level and save data, and starts music. On Start it calls
 * StartGame a frame later, which goes to sceneToStart. GameScene objects add themselves to a
 * static list. GoToScene uses a registered scene in place, moving the camera and starting the
 * scene once the move finishes, or loads a level when no scene of that type is registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneStepManager : MonoBehaviour {

	public		GameScene		sceneToStart = null;

	private static SceneStepManager instance = null;

	private static SceneType previousSceneType;

	private static GameScene currentScene = null;

	private static List<GameScene> activeSceneList = new List<GameScene>();


	void Awake () {	
		// Later copies destroy themselves and return before InitializeGame, so setup runs only for
		// the first instance.
		if(instance == null) {
			previousSceneType = SceneType.None;
			instance = this;
			DontDestroyOnLoad(instance.gameObject);
		}
		else {
			Destroy(this.gameObject);
			return;
		}

		InitializeGame();
	}

	public static void RegisterScene(GameScene scene) {
		activeSceneList.Add(scene);
	}

	public static void RemoveScene(GameScene scene) {
		activeSceneList.Remove(scene);
	}

	void Start() {	
		Application.targetFrameRate = 60;
		Input.multiTouchEnabled = false;

		// The short delay gives the additively loaded UI level time to appear before StartGame
		// uses InGameUI.instance.
		Invoke("StartGame", Time.deltaTime);
	}

	void InitializeGame() {
		PrepareUI();
		LoadSaveData();

		IcecreamTextureHelper icecreamTextureHelper = new IcecreamTextureHelper();

		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;

		InitializeMusic();
	}

	void InitializeMusic() {
		MusicManager.SetClipNameSupplier(new MusicClipNameSupplier(MusicSuplier.SupplyMusicClipForScene));
		MusicManager.StartMusicFor(GameSceneLoader.GetLevelName(sceneToStart.GetSceneType()));
	}

	void StartGame() {
		InGameUI.instance.Initialize();
		InGameUI.instance.OnUIButtonTouch += OnUIButtonTouch;

		GoToScene(sceneToStart.GetSceneType());
	}

	void PrepareUI() {
		if(InGameUI.instance == null) {
			Application.LoadLevelAdditive("ingameui");
		}
	}

	void LoadSaveData () {		
		IcecreamSaveDataManager.Load();
	}


	void OnUIButtonTouch(UIButtonType type) {
		if(currentScene != null) {
			currentScene.OnUIButtonTouch(type);
		}		
	}

	public static void GoToScene(SceneType sceneType, float transsitionTime = 0) {
		if(currentScene != null) {
			// Recorded before the lookup, so it is updated even when the target is not registered
			// and a level load follows.
			previousSceneType = currentScene.GetSceneType();
		}

		GameScene scene = GetSceneByType(sceneType);
		if(scene != null) {
			InGameUI.instance.HideAllButtons();

			currentScene = scene;
			currentScene.InitializeScene();

			Input.multiTouchEnabled = false;
			// The handler unsubscribes itself in OnCameraMoveFinish, so each transition subscribes
			// once and StartScene runs only after the camera arrives.
			CameraHelper.OnCameraMoveFinish += OnCameraMoveFinish;			
			// Short transitions snap: a time of 0.05 moves the camera instantly, while 0.5
			// animates it over half a second.
			if(transsitionTime <= 0.1f) {
				CameraHelper.MoveCamera(Camera.main, scene.GetStartCamera(), 0);
			}
			else {
				CameraHelper.MoveCamera(Camera.main, scene.GetStartCamera(), transsitionTime);
			}
		}
		else {
			currentScene = null;
			GameSceneLoader.LoadScene(sceneType);
		}
	}

	public static SceneStepManager GetInsatnce() {
		return instance;
	}

	public static GameScene GetCurrentScene() {
		return currentScene;
	}

	public static SceneType GetPreviousSceneType() {
		return previousSceneType;
	}	

	static void OnCameraMoveFinish() {
		CameraHelper.OnCameraMoveFinish -= OnCameraMoveFinish;

		if(currentScene != null) {
			currentScene.StartScene();
		}
	}

	public static GameScene GetSceneByType(SceneType sceneType) {
		GameScene _scene = null;

		// The first registered scene of the requested type is returned; null means none is
		// registered.
		foreach(GameScene scene in activeSceneList) {
			if(scene.GetSceneType() == sceneType) {
				_scene = scene;
				break;
			}
		}
		
		return _scene;
	}
}
