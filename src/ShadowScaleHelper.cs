/*
 * At start, sets the x scale to y × screen aspect × 9/16, so at 1920×1080 x equals y.
 */
using UnityEngine;

public class ShadowScaleHelper : MonoBehaviour {

    // Use this for initialization
	void Start () {
        Vector3 shadowLocalScale = transform.localScale;

        shadowLocalScale.x = (shadowLocalScale.y * Screen.width / Screen.height / 16) * 9;

        transform.localScale = shadowLocalScale;
	}
}
