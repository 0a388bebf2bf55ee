using UnityEngine;
using LorleMex.ParentsPage;

/// <summary>
/// The overlay on the main screen: an entry to the parents page in the intro's top left corner. IntroScene hands
/// over its connector on every intro start; the entry opens the page through it.
/// </summary>
public static class CsMainScreenOverlay
{
	private static ICsConnector connector;
	private static CsMainScreenOverlayView view;

	/// <summary>
	/// Set when the entry opens the parents page. The page replaces the intro level until it closes, and the next
	/// intro start clears the flag.
	/// </summary>
	private static bool isParentsPageOpen;

	/// <summary>
	/// The overlay's objects go with the intro level, so every intro start makes them again, off screen until the
	/// overlay is shown.
	/// </summary>
	public static void Initialize(ICsConnector connector)
	{
		CsMainScreenOverlay.connector = connector;
		isParentsPageOpen = false;

		if (view == null)
		{
			view = CsMainScreenOverlayView.Create(Camera.main);
			view.parentsButton.OnTouch += OnParentsButtonTouch;
		}
	}

	public static bool IsScreenCovering()
	{
		return isParentsPageOpen || (view != null && view.IsAnimating());
	}

	/// <summary>
	/// This overlay has no promotion page of its own, so none is ever open.
	/// </summary>
	public static bool IsOnScreenPromoPageOpen()
	{
		return false;
	}

	public static bool IsOverlayOnScreen()
	{
		return view != null && view.IsShown();
	}

	public static void ImmediatelyShowOverlay()
	{
		view.Show(false);
	}

	public static void AnimateInOverlay()
	{
		view.Show(true);
	}

	/// <summary>
	/// Opens the page in the screen's orientation, and does nothing while the app is busy.
	/// </summary>
	private static void OnParentsButtonTouch(UnityInputDetectorTouch touch)
	{
		if (connector.IsApplicationBusy())
			return;

		isParentsPageOpen = true;
		CsParentsPage.SetConnector(connector);

		if (Screen.width >= Screen.height)
			connector.OpenParentsPageLandscape();
		else
			connector.OpenParentsPagePortrait();
	}
}
