/*
 * Maps SceneType values to level names and starts CustomLoader. Input stays off from the request
 * until the out-animation ends. The static nextSceneType carries the request across the load. When
 * it is not None, the sequence-complete handler enters the first step of that scene.
 */
using UnityEngine;

public class GameSceneLoader : MonoBehaviour {
	private static SceneType nextSceneType;
	
	private void Start () {
		// The handlers are static, but each instance adds them once here and removes them in
		// OnDestroy. Two live instances would therefore call each handler twice.
		CustomLoader.OnLoadSequenceComplete += OnLoadSequenceComplete;
		CustomLoader.OnLoadAnimationOutComplete += OnLoadAnimationOutComplete;
	}
	
	private void OnDestroy () {
		CustomLoader.OnLoadSequenceComplete -= OnLoadSequenceComplete;
		CustomLoader.OnLoadAnimationOutComplete -= OnLoadAnimationOutComplete;
	}
	
	public static void LoadScene (SceneType sceneType) {
		nextSceneType = sceneType;
		// Input is turned off even when CustomLoader drops the request because a load is already
		// running.
		string levelName = GetLevelName(sceneType);
		CustomLoader.LoadScene (levelName);
		
		// Deal with mutliple layer all get touched, one per frame
		UnityInputDetectorBehaviour.ToggleInputHandling(false);
	}
	
	/// <summary>
	/// Lowercases the enum name and replaces "scene" with "level", so a value named FooScene gives
	/// "foolevel". IntroScene is the exception and maps to "start".
	/// </summary>
	public static string GetLevelName(SceneType sceneType)
	{
		string levelName = sceneType.ToString().ToLower();
		levelName = levelName.Replace("scene", "level");
		if (sceneType == SceneType.IntroScene)
			levelName = "start";
		
		return levelName;
	}
	
	public static void LoadParentsPageLandscape () {
		LoadParentsPage (true);
	}
	
	public static void LoadParentsPagePortrait () {
		LoadParentsPage (false);
	}
	
	private static void LoadParentsPage (bool isLandscape) {
		// None makes OnLoadSequenceComplete skip GoToScene, because parents pages are not
		// SceneType scenes.
		nextSceneType = SceneType.None;
		string levelName = isLandscape ? "CsParentsPageLandscape" : "CsParentsPagePortrait";
		CustomLoader.LoadScene (levelName);
		
		// Deal with mutliple layer all get touched, one per frame
		UnityInputDetectorBehaviour.ToggleInputHandling(false);
	}
	

	
	private static void OnLoadSequenceComplete (CustomLoader loader) {
		if (nextSceneType != SceneType.None) {
			SceneStepManager.GoToScene (nextSceneType, 0);
		}
	}

	private static void OnLoadAnimationOutComplete (CustomLoader loader) {
		UnityInputDetectorBehaviour.ToggleInputHandling(true);
	}
}
