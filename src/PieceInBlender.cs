/*
 * Offers three parameterless public methods for other blender code to call.
 */
using UnityEngine;

public class PieceInBlender : MonoBehaviour {

	public void EnablePhysics(){
	}
	
	public void DisablePhysics(){
	}
	
	public void FlyToNewTaste(){
	}
}
