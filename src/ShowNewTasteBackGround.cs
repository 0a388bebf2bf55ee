/*
 * Hides the shadow sprites at start. Show fades their alpha from 0 to 0.7 over appearTime and
 * enables the ice cream camera.
 */
using UnityEngine;

public class ShowNewTasteBackGround : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer[] shadows;
	[SerializeField]
	private Camera icecreamCamera;
	[SerializeField]
	private float appearTime = 2f;

	private void Start () {
		
		if (HaveShadow()) {
			ChangeBackGroundAlpha (0f);
		}
	}
	
	public void Show () {
		if (HaveShadow()) {
			LeanTweenParams parameters = new LeanTweenParams();
        	
			// LeanTween calls ChangeBackGroundAlpha by name, so renaming that method breaks the
			// fade.
			LeanTween.value (gameObject, "ChangeBackGroundAlpha", 0f, 0.7f, appearTime);
		}
		
		icecreamCamera.camera.enabled = true;
	}
	
	private void ChangeBackGroundAlpha (float alpha) {
		// Uses the first shadow's color as the base, so every shadow takes its RGB and the same
		// alpha.
		Color color = shadows[0].color;
		color.a = alpha;
		
		foreach (SpriteRenderer shadow in shadows) {
			shadow.color = color;
		}
	}
	
	private bool HaveShadow () {
		return shadows != null && shadows.Length > 0;
	}
}
