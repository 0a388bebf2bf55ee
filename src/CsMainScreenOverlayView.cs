/*
 * Builds an overlay object as a child of the camera, holding one input detector with a box
 * collider. It stores two camera-local positions for that button and leaves it inactive. Show
 * turns the button on and either places it at once or slides it with LeanTween from just above the
 * view. IsAnimating asks LeanTween whether that slide is still running. Create must run first,
 * since only it sets the positions Show uses.
 */
using UnityEngine;

/// <summary>
/// The overlay's objects, made on the camera so they stay in view while it moves: the parents button in the top
/// left corner. Animating in slides the button down from above the screen.
/// </summary>
public class CsMainScreenOverlayView : MonoBehaviour
{
	private const float distance = 2f;
	private const float animateInTime = 0.5f;

	public UnityInputDetectorBehaviour parentsButton;

	private Vector3 shownPosition;
	private Vector3 hiddenPosition;
	private bool isShown;

	public static CsMainScreenOverlayView Create(Camera camera)
	{
		GameObject overlay = new GameObject("CsMainScreenOverlay");
		overlay.transform.parent = camera.transform;
		overlay.transform.localPosition = Vector3.zero;
		overlay.transform.localRotation = Quaternion.identity;

		GameObject button = new GameObject("ParentsButton");
		button.transform.parent = overlay.transform;
		button.transform.localRotation = Quaternion.identity;
		button.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.05f);

		CsMainScreenOverlayView view = overlay.AddComponent<CsMainScreenOverlayView>();
		view.parentsButton = button.AddComponent<UnityInputDetectorBehaviour>();

		// Viewport (0.07, 0.88) is near the top-left corner. Setting the world position and then
		// reading localPosition stores the point relative to the camera, so the button stays on
		// screen as the camera moves.
		button.transform.position = camera.ViewportToWorldPoint(new Vector3(0.07f, 0.88f, distance));
		view.shownPosition = button.transform.localPosition;
		// y 1.12 lies past the top edge of the 0 to 1 viewport, so an animated Show starts off
		// screen.
		button.transform.position = camera.ViewportToWorldPoint(new Vector3(0.07f, 1.12f, distance));
		view.hiddenPosition = button.transform.localPosition;
		button.SetActive(false);

		return view;
	}

	public void Show(bool animate)
	{
		isShown = true;
		parentsButton.gameObject.SetActive(true);
		parentsButton.transform.localPosition = animate ? hiddenPosition : shownPosition;

		if (animate)
		{
			LeanTweenParams slide = new LeanTweenParams();
			slide.easeType = LeanTweenType.easeOutQuad;
			LeanTween.moveLocal(parentsButton.gameObject, shownPosition, animateInTime, slide.ToHash());
		}
	}

	public bool IsShown()
	{
		return isShown;
	}

	public bool IsAnimating()
	{
		return LeanTween.isTweening(parentsButton.gameObject);
	}
}
