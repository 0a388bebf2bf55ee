/*
 * A scene singleton that shows every child burp splash in one colour and fades them all out
 * together. The first instance to wake takes the static slot and releases it when destroyed.
 * Splashes are collected in Start, so ShowBurpSplash works only after that.
 */
using UnityEngine;

public class BurpHelper : MonoBehaviour
{
    static BurpHelper instance;

    public static BurpHelper Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    BurpSplash[] splashes;

    void Start()
    {
        splashes = this.GetComponentsInChildren<BurpSplash>();
    }

    public void ShowBurpSplash(Color color)
    {
        for (int i = 0; i < splashes.Length; i++)
        {
            // Cancelling the running tweens first stops an ongoing fade or pop-in from fighting
            // the new one.
            LeanTween.cancel(splashes[i].gameObject);
            splashes[i].ShowSplash(color);
        }
        // Splashes hold for one second before fading; an earlier splash's fade is dropped.
        CancelInvoke("FadeOut");
        Invoke("FadeOut", 1f);
    }

    void FadeOut()
    {
        foreach (BurpSplash s in splashes)
        {
            s.FadeOut();
        }
    }
}
