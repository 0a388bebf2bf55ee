/*
 * Keeps one InGameUI across scene loads and gives static access to its child buttons by type.
 * Initialize fills the static button array and forwards each touch through OnUIButtonTouch. The
 * static show, hide and hint calls find a button by type and do nothing when none matches. They
 * need Initialize to run first, because the array is null until then.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour
{
	public delegate void InGameUIButtonHandler(UIButtonType type);
	public event InGameUIButtonHandler OnUIButtonTouch;
	
	public static InGameUI instance { get; private set; }
	
	private static UIButton[] buttons;
	
	private PagePositionHelper pageHelper;
	
	void Awake()
	{
		// The first instance survives scene loads; any later copy destroys itself.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	
	public void Initialize()
	{
		buttons = GetComponentsInChildren<UIButton>();
		foreach (UIButton button in buttons)
		{
			button.Initialize();
			button.OnUIButtonTouch += OnButtonTouch;
		}
	}
	
	public void HideAllButtons()
	{
		foreach (UIButton button in buttons)
		{
			// Home stays visible, and the other buttons are hidden at once without the slide
			// tween.
			if (button.Type == UIButtonType.Home)
				continue;
			
			button.HideRanderer();
		}
	}
	
	private void OnButtonTouch(UIButtonType type)
	{
		if (OnUIButtonTouch != null)
		{
			OnUIButtonTouch(type);
		}
	}
	
	private static UIButton GetUIButton(UIButtonType type)
	{
		UIButton button = null;
		
		foreach (UIButton b in buttons)
		{
			if (b.Type == type)
			{
				button = b;
				break;
			}
		}
		
		return button;
	}
	
	public static void ShowUIButton(UIButtonType type)
	{
		UIButton button = GetUIButton(type);
		if (button != null)
		{
			button.ShowButton();
		}
	}
	
	public static void HideUIButton(UIButtonType type, bool directly = false)
	{
		UIButton button = GetUIButton(type);
		if (button != null)
		{
			if (directly)
				button.HideRanderer();
			else
				button.HideButton();
		}
	}
	
	public static void HintUIButton(UIButtonType type)
	{
		UIButton button = GetUIButton(type);
		if (button != null)
		{
			button.HintButton();
		}
	}
	
	public static bool AllowHomeButton()
	{
		// Home must be a UIHomeButton; otherwise allow stays false.
		UIHomeButton homeButton = GetUIButton(UIButtonType.Home) as UIHomeButton;
		bool allow = false;
		if (homeButton != null)
		{
			allow = homeButton.AllowBack();
		}
		
		return allow;
	}
	
	public static void OnAndroidBackButtonTouch()
	{
		// The back key presses an on-screen Back button first. It falls back to Home only when
		// Back is absent or off screen.
		UIBackButton backButton = GetUIButton(UIButtonType.Back) as UIBackButton;
		if (backButton != null && backButton.InScreen)
		{
			backButton.TouchByBackButton();
			return;
		}
		UIHomeButton homeButton = GetUIButton(UIButtonType.Home) as UIHomeButton;
		if (homeButton != null)
		{
			homeButton.TouchByBackButton();
		}
	}
	
	public static PagePositionHelper GetPageHelper()
	{
		// Looked up once and cached, and this needs an existing instance.
		if (instance.pageHelper == null)
		{
			instance.pageHelper = instance.GetComponentInChildren<PagePositionHelper>();
		}
		
		return instance.pageHelper;
	}
	
	
}
