/*
 * A done button that plays a click animation and particle effect after the base touch handling;
 * showing it resets it to y -1 and reveals the renderer a tenth of a second later. APKDependencies
 * only holds one object reference.
 */
using UnityEngine;

public class UIDoneButton : UIButton {


	[SerializeField]
	private ParticleSystem clickEffect;
    protected override void OnTouch(UnityInputDetectorTouch touch)
    {
        base.OnTouch(touch);
        GetComponentInChildren<Animation>().Play("clicked");
        clickEffect.Play();
    }

    public override void ShowButton()
    {
       
       GetComponentInChildren<Animation>().Play("wavedown");
       collider.enabled = true;
       // Stops this object's LeanTween tweens first so none of them moves the button after the
       // position reset below.
       LeanTween.cancel(gameObject);
        Vector3 pos = transform.localPosition;
        pos.y = -1.0f;
        transform.localPosition = pos;
       Invoke("ShowRender", 0.1f);
    }

    void ShowRender()
    {
        renderer.enabled = true;
    }

    public override void HintButton()
    {
        GetComponentInChildren<Animation>().Play("shake");
    }

}

public class APKDependencies : MonoBehaviour {

	public Object versionFile;
}
