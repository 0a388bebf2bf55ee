using UnityEngine;

public class CustomEaseExample : MonoBehaviour {
	public AnimationCurve curve;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Keep the object's current depth so the click moves it only in x and y.
			pos.z = transform.localPosition.z;
			
			LeanTweenParams p = new LeanTweenParams();
			p.animationCurve = curve;
			// The tween takes one second, shaped by the curve set in the Inspector.
			LeanTween.move(gameObject, pos, 1, p.ToHash());
		}
	}
}
