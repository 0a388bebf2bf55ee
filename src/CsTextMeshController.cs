using UnityEngine;

public class CsTextMeshController : MonoBehaviour
{
	public void Awake() { }
}
