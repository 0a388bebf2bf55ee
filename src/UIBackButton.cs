/*
 * A back button that records whether it is shown, so callers can check InScreen; showing and
 * hiding switch its renderer and collider together.
 */
using UnityEngine;

public class UIBackButton : UIButton
{
    bool inScreen;
    public bool InScreen
    {
        get
        {
            return inScreen;
        }
    }
    public override void ShowButton()
    {
        renderer.enabled = true;
        collider.enabled = true;
        inScreen = true;
    }
    public override void HideButton()
    {
        HideRanderer();
    }

    public override void HideRanderer()
    {
        renderer.enabled = false;
        collider.enabled = false;
        inScreen = false;
    }

    public void TouchByBackButton()
    {
        // Reuses the normal touch path, passing no touch.
        OnTouch(null);
    }
}
