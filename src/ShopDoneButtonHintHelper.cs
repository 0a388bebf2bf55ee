using UnityEngine;

/// <summary>
/// Once a ball is built, hints the Done button every hintInterval seconds.
/// </summary>
public class ShopDoneButtonHintHelper : MonoBehaviour 
{
    [SerializeField]
    private float hintInterval;

    // Use this for initialization
    void Start()
    {
        Icecream.Instance.OnBallBuild += OnHintCancel;
    }

    void OnDestroy()
    {
        if (Icecream.Instance != null)
        {
            Icecream.Instance.OnBallBuild -= OnHintCancel;
        }
    }

    void OnHintCancel()
    {
        CancelInvoke();
        // Each ball built restarts the countdown.
        Invoke("ShowHint", hintInterval);
    }

    void ShowHint()
    {
        InGameUI.HintUIButton(UIButtonType.Done);
        // Reschedules the hint, so it repeats.
        OnHintCancel();
    }
}
