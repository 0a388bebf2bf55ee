/*
 * Exposes a mouth transform, assigned in the Inspector, through a read-only property.
 */
using UnityEngine;

/// <summary>
/// animal point helper.
/// </summary>
public class IcecreamAnimalPointHelper : MonoBehaviour {

	#region member
	[SerializeField]
	private Transform	   mouth;
	#endregion
	#region property
	public Transform Mouth {
		get {
			return mouth;
		}
	}
	#endregion
}
