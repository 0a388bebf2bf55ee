/*
 * Fades the "_Alpha" shader value of every child renderer from 1 to 0 over the time given to
 * FadeOut. DisableStartScreen sets it to 0 at once.
 */
using UnityEngine;

public class IntroStartScreen : MonoBehaviour 
{
    Renderer[] renderers;
    bool fading;
    float fadeTime;
    float currentAlpha = 1;

    void Awake()
    {
        renderers = GetComponentsInChildren<Renderer>();
    }

    void Update()
    {
        if (fading)
        {
            // This subtracts a fraction of the fade per frame: a 2 s fade removes 0.5 alpha per
            // second. At 0 the value is clamped and fading stops.
            currentAlpha -= Time.deltaTime / fadeTime;
            if (currentAlpha <= 0)
            {
                fading = false;
                currentAlpha = 0;
            }

            SetRendererAlpha(currentAlpha);
        }
    }

    public void FadeOut(float time)
    {
        fading = true;
        fadeTime = time;
    }

    public void DisableStartScreen()
    {
        SetRendererAlpha(0);
    }

    void SetRendererAlpha(float alpha)
    {
        foreach (Renderer r in renderers)
        {
            r.material.SetFloat("_Alpha", alpha);
        }
    }
}
