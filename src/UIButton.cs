/*
 * A touchable button that reports touches with its type and shows or hides itself by toggling its
 * renderer and collider. Initialize must run first, because it subscribes to the touch detector
 * and finds the renderer.
 */
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public delegate void UIButtonHandler(UIButtonType type);
	public event UIButtonHandler OnUIButtonTouch;
	
	[SerializeField]
	private UIButtonType type;
	public UIButtonType Type
	{
		get { return type; }
	}
	
	protected Renderer renderer;
	
	public void Initialize()
	{
		GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouch;
		
		renderer = GetComponentInChildren<Renderer>();
	}
	
	protected virtual void OnTouch(UnityInputDetectorTouch touch)
	{
		if (OnUIButtonTouch != null)
		{
			OnUIButtonTouch(type);
		}
	}
	
	public virtual void ShowButton()
	{
		renderer.enabled = true;
		collider.enabled = true;
		
		LeanTween.cancel(gameObject);
		
		Vector3 pos = transform.localPosition;
		// After cancelling any hide tween, showing snaps the button back to local y -1.
		pos.y = -1;
		transform.localPosition = pos;
	}
	
	public virtual void HideButton()
	{
		collider.enabled = false;
		
		LeanTweenParams ltParams = new LeanTweenParams();
		// The collider is disabled at once, and HideRanderer runs by name when the slide up to
		// local y 1 ends.
		ltParams.onComplete = "HideRanderer";
		ltParams.easeType = LeanTweenType.easeInBack;
		
		LeanTween.moveLocalY(gameObject, 1f, 0.5f, ltParams.ToHash());
	}
	
	public virtual void HideRanderer()
	{
		renderer.enabled = false;
		collider.enabled = false;
	}
	
	public virtual void HintButton()
	{
		
	}
	
	
}
