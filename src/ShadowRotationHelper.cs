using UnityEngine;

/// <summary>
/// rotationをSetして回転しないようにする
/// </summary>
public class ShadowRotationHelper : MonoBehaviour {

	private Transform myTransform;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Reset every frame so the shadow keeps world orientation while its parent rotates.
		myTransform.rotation = Quaternion.identity;
	}
}
