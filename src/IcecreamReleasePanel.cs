using UnityEngine;

/// <summary>
/// Puts itself on the releasepanel layer so the emitter raycasts can find it.
/// </summary>
public class IcecreamReleasePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.layer = LayerMask.NameToLayer("releasepanel");
	}

}
