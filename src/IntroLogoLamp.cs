/*
 * Blinks a sprite between on and off after waiting startDelay. One full cycle lasts blinkFrequency
 * seconds, so the default of 1 gives 0.5 s on and 0.5 s off.
 */
using UnityEngine;
using System.Collections;

public class IntroLogoLamp : MonoBehaviour 
{
    [SerializeField] Sprite on;
    [SerializeField] Sprite off;
    [SerializeField] float blinkFrequency = 1f;
    [SerializeField] float startDelay;
    SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () 
	{
        StartCoroutine(LampBlink());
	}

    IEnumerator LampBlink()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        yield return new WaitForSeconds(startDelay);
        // The loop never ends by itself; it stops only when the coroutine is halted with the
        // object.
        while (true)
        {
            spriteRenderer.sprite = on;
            yield return new WaitForSeconds(blinkFrequency/2);
            spriteRenderer.sprite = off;
            yield return new WaitForSeconds(blinkFrequency / 2);
        }
    }
	
}
