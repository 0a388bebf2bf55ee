/*
 * Fades the SkyQuad colour toward a requested colour over one second. After backToNornalTime
 * seconds with no new request, it fades back to the colour the quad had at Start.
 */
using UnityEngine;

public class BackGroundSky : MonoBehaviour
{
    [SerializeField]
    private float backToNornalTime;

    Color originalColor;
    Color currentColor;
    Color startColor;
    Color targetColor;

    SkyQuad skyQuad;

    /// <summary>
    /// Starting at 1 keeps Update from fading anything until the first SetSkyColor call.
    /// </summary>
    float lerp = 1f;

    void Start()
    {
        skyQuad = GetComponent<SkyQuad>();
        originalColor = skyQuad.CurrentColor;
    }

    public void SetSkyColor(Color color)
    {
        // A repeat request for the colour already targeted doesn't restart the fade, but it still
        // restarts the timer for returning to normal.
        if (color != targetColor)
        {
            targetColor = color;
            lerp = 0f;
            startColor = skyQuad.CurrentColor;
        }
        CancelInvoke();
        Invoke("ChangeToOriginalColor", backToNornalTime);
    }

    void Update()
    {
        if (lerp < 1f)
        {
            // Adding deltaTime means a full fade from 0 to 1 takes about one second.
            lerp += Time.deltaTime;
            lerp = Mathf.Clamp01(lerp);

            currentColor = Color.Lerp(startColor, targetColor, lerp);
            skyQuad.CurrentColor = currentColor;
        }
    }

    void ChangeToOriginalColor()
    {
        SetSkyColor(originalColor);
    }

}
