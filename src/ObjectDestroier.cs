/*
 * Destroys any GameObject with a DestoryableObject component that hits or enters this 3D collider.
 * Turning the collider on or off starts or stops the checking.
 */
using UnityEngine;

public class ObjectDestroier : MonoBehaviour {
	
	public void EnableDestroyCheck(){
		if(collider != null){
			collider.enabled = true;
		}else{
			Debug.LogError("ObjectDestroier: no collider attached !");
		}
	}
	
	public void DisnableDestroyCheck(){
		if(collider != null){
			collider.enabled = false;
		}else{
			Debug.LogError("ObjectDestroier: no collider attached !");
		}
	}
	
	void OnCollisionEnter(Collision c){
		CheckObject(c.collider.gameObject);
	}
	
	void OnTriggerEnter(Collider c){
		CheckObject(c.collider.gameObject);
	}
	
	void CheckObject(GameObject g){
		
		// Objects without the component are left alone.
		DestoryableObject destroyable = g.GetComponent(typeof(DestoryableObject)) as DestoryableObject;
		if(destroyable != null){
			Destroy(g);
		}
	}
}
