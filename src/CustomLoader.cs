/*
 * Runs a scene change behind a covering animation. LoadScene stores the target name in the static
 * nextScene, raises the static loading flag and additively loads the "icecreamloader" scene, whose
 * CustomLoader instance then drives the rest. Start plays the in-animation, and its key-frame
 * event OnAnimatedIn freezes it and loads "empty". Update then steps through the state field: it
 * waits for "empty", loads the target asynchronously while reporting progress, waits for
 * additional scenes and texture loaders, then resumes the animation. The out-animation's event
 * OnAnimatedOut clears the flag and destroys the loader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This is used by scene transitions. It has sequence: AnimatingIn, LoadingEmpty, LoadingScene, LoadingOverlay, LoadingAtlases, AnimatingOut.
/// Public loading support includes:
/// - Event handler is provided.
/// </summary>
public class CustomLoader : MonoBehaviour {
	/// <summary>
	/// Declaration order is not run order: Update moves LoadingScene to LoadingOverlay, then to
	/// LoadingAtlases, then to AnimatingOut.
	/// </summary>
	private enum State {
		AnimatingIn,
		LoadingEmpty,
		LoadingScene,
		LoadingAtlases,
		LoadingOverlay,
		AnimatingOut
	}
	
	public static bool useASync = true;
    
    public delegate void EventHandler (CustomLoader loader);
	public static EventHandler OnStartLoadSequence;
	public static EventHandler OnLoadAdditionalScenes;	//for scenes need to be loaded alongside current scene
	public static EventHandler OnLoadSequenceComplete;
	public static EventHandler OnLoadAnimationOutComplete;
	public static EventHandler OnLoadAnimationInComplete;
	
	public delegate bool ExternalLoadCompleteCheck ();
	/// <summary>
	/// Asked only after every tk2dTextureLoader reports done. Returning false keeps the loader in
	/// LoadingAtlases, and it is asked again each frame.
	/// </summary>
	public static ExternalLoadCompleteCheck externalLoadCompleteCheck;
	
	public delegate void OnLoadProgressHandler  (float progress);
	public static OnLoadProgressHandler OnLoadingProgress;
	
	private State state;
	/// <summary>
	/// Static because it is set before the loader object exists, and read by other scripts through
	/// GetLoadingScene.
	/// </summary>
	private static string nextScene;
	private tk2dTextureLoader	atlasLoader;
	private List<AudioVolumeControl> musics;
    
    public static bool loading { get; private set; }
    /// <summary>
    /// A request made while loading is true is dropped, not queued. The flag clears only in
    /// OnAnimatedOut.
    /// </summary>
    public static void LoadScene (string sceneName) { 
		if (loading) {
			return;
		}
		
		nextScene = sceneName;
		
		loading = true;
		Application.LoadLevelAdditiveAsync ("icecreamloader");
	}
	
	private void Start () {
		Debug.Log ("Start loader");
		if (OnStartLoadSequence != null) {
			OnStartLoadSequence (this);
		}
		// Needed because OnAnimatedIn uses a non-additive LoadLevel, which would otherwise destroy
		// this object mid-sequence.
		DontDestroyOnLoad (gameObject);
		state = State.AnimatingIn;
		
		animation.Play();
		// Sample applies the first frame at once, so the cover shows on the same frame.
		animation.Sample();
	}
	
	/// <summary>
	/// Setting the play speed to 0 holds the cover on screen while loading. Loading "empty"
	/// non-additively clears the previous scene before the target loads.
	/// </summary>
	private void OnAnimatedIn () {
		AnimationHelper.SetPlaySpeed (animation, 0);
		
		state = State.LoadingEmpty;
		MusicManager.StartMusicFor (nextScene);
		
		if (OnLoadAnimationInComplete != null) {
			OnLoadAnimationInComplete (this);
		}
		
		Application.LoadLevel ("empty");
	}
	
	private void OnAnimatedOut () {
		loading = false;
		
		if (OnLoadAnimationOutComplete != null) {
			OnLoadAnimationOutComplete (this);
		}
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Reports progress every frame until isDone, then sends exactly 1f. Listeners can rely on a
	/// final 1f even if the last polled value was lower.
	/// </summary>
	IEnumerator StartLoadScene () {
		AsyncOperation loadingAsync = Application.LoadLevelAsync (nextScene);

		while (!loadingAsync.isDone) {
			if (OnLoadingProgress != null) {
				OnLoadingProgress(loadingAsync.progress);
			}
			
			yield return null;
		}
		
		if (OnLoadingProgress != null) {
			OnLoadingProgress(1f);
		}
		
		state = State.LoadingOverlay;
		
		// Handlers may start extra level loads here. The LoadingOverlay case waits on
		// Application.isLoadingLevel until those finish.
		if (OnLoadAdditionalScenes != null) {
			OnLoadAdditionalScenes (this);
		}
	}

	private void Update () {
		switch (state) {
		case State.LoadingEmpty:
			// LoadLevel("empty") completes on a later frame. The target load starts only once it
			// is done.
			if (!Application.isLoadingLevel) {
				state = State.LoadingScene;
					
				StartCoroutine (StartLoadScene());
			}
			break;
			
		case State.LoadingScene:
			// Waiting for the StartLoadScene coroutine
			break;
			
		case State.LoadingOverlay:
			if (!Application.isLoadingLevel) {
				state = State.LoadingAtlases;
			}
			break;
			
		case State.LoadingAtlases:
			// If no tk2dTextureLoader exists, the sequence completes in this same frame.
			if (atlasLoader == null) {
				atlasLoader = FindObjectOfType (typeof (tk2dTextureLoader)) as tk2dTextureLoader;
				if (atlasLoader == null) {
					state = State.AnimatingOut;
					// Resuming at speed 1 plays the out-animation, whose key frame calls
					// OnAnimatedOut.
					AnimationHelper.SetPlaySpeed (animation, 1);
					
					if (OnLoadSequenceComplete != null) {
						OnLoadSequenceComplete (this);
					}
				}
			}
			else {
				// After one loader is found, every loader in the scene is rechecked each frame,
				// and all must report done.
				tk2dTextureLoader[] loaders = FindObjectsOfType (typeof (tk2dTextureLoader)) as tk2dTextureLoader[];
				bool doneLoading = true;
				foreach (tk2dTextureLoader loader in loaders) {
					if (!loader.isDoneLoading()) {
						doneLoading = false;
					}
				}
				
				if (doneLoading && externalLoadCompleteCheck != null) {
					doneLoading = externalLoadCompleteCheck();
				}
				
				if (doneLoading) {
					state = State.AnimatingOut;
					AnimationHelper.SetPlaySpeed (animation, 1);
					
					if (OnLoadSequenceComplete != null) {
						OnLoadSequenceComplete (this);
					}
				}
			}
			break;
			
		case State.AnimatingOut:
			// Handled on animaiton's key frame
			break;
		}
	}

	public static bool IsLoading () {
		return loading;
	}

	public static string GetLoadingScene () {
		return nextScene;
	}
}
