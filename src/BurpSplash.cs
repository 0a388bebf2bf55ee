/*
 * A sprite that pops in from zero to its original scale in 0.1 seconds. On FadeOut it tweens its
 * alpha from 1 to 0 over 2 seconds and then hides itself.
 */
using UnityEngine;

public class BurpSplash : MonoBehaviour {


    private SpriteRenderer sprite;

    private Vector3 scale;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        // The scale captured here is the pop-in target, so Start must run before any ShowSplash
        // call.
        scale = transform.localScale;
        sprite.enabled = false;
    }

    public void ShowSplash(Color c)
    {
        sprite.enabled = true;
        sprite.color = c;
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, scale, 0.1f);
    }

    public void FadeOut()
    {
        LeanTweenParams param = new LeanTweenParams();
        param.onComplete = "OnFadeOutFinish";
        // LeanTween calls ChangeAlpha by name with each tweened value, then calls OnFadeOutFinish
        // by name.
        LeanTween.value(gameObject, "ChangeAlpha", 1, 0, 2, param.ToHash());
    }

    void ChangeAlpha(float alpha)
    {
        Color c = sprite.color;
        c.a = alpha;
        sprite.color = c;
    }

    void OnFadeOutFinish()
    {
        sprite.enabled = false;
    }

}
