/*
 * Hides a child touch button at start, and ShowButton pops it in to scale 0.32. Touching it
 * deletes the current save data, reloads the save manager, and spins the button away while
 * shrinking it to zero.
 */
using UnityEngine;
using System.Collections;

public class ResetButton : MonoBehaviour 
{
    UnityInputDetectorBehaviour button;

	// Use this for initialization
	void Start () 
	{
        button = GetComponentInChildren<UnityInputDetectorBehaviour>();
        button.OnTouch += HandleOnTouch;

        button.renderer.enabled = false;
        // The collider is turned off as well, so the hidden button cannot receive touches.
        button.collider.enabled = false;
	}

    void HandleOnTouch(UnityInputDetectorTouch touch)
    {
        ResetGameData();
        Hide();
    }

    void ResetGameData()
    {
        SaveDataReader saveDataReader = new SaveDataReader();
        saveDataReader.DeleteCurrentSaveData();
        // Load runs after the delete, so it reads state without the removed save.
        IcecreamSaveDataManager.Load();
    }

    public void ShowButton()
    {
        button.transform.localScale = Vector3.zero;
        button.renderer.enabled = true;
        button.collider.enabled = true;

        LeanTweenParams params1 = new LeanTweenParams();
        params1.easeType = LeanTweenType.easeOutBack;

        LeanTween.scale(button.gameObject, Vector3.one * 0.32f, 0.3f, params1.ToHash());
    }

    void Hide()
    {
        // The collider is turned off first so that a second touch during the 0.3 s shrink cannot
        // reset again. The renderer stays on, but at scale zero nothing shows.
        button.collider.enabled = false;
        LeanTweenParams params1 = new LeanTweenParams();
        params1.easeType = LeanTweenType.easeInBack;

        LeanTween.scale(button.gameObject, Vector3.zero, 0.3f, params1.ToHash());
        LeanTween.rotateAround(button.gameObject, button.transform.position, Vector3.forward, 360, 0.3f, new Hashtable());
    }
}
