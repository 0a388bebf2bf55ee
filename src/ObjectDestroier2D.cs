/*
 * Destroys 2D objects that carry DestoryableObject2D when they touch this 2D collider, then calls
 * their DestroyByDestroier. Turning the collider on or off starts or stops the checking.
 */
using UnityEngine;

public class ObjectDestroier2D : MonoBehaviour {
	
	public void EnableDestroyCheck(){
		if(collider2D != null){
			collider2D.enabled = true;
		}else{
			Debug.LogError("ObjectDestroier: no collider2D attached !");
		}
	}
	
	public void DisnableDestroyCheck(){
		if(collider2D != null){
			collider2D.enabled = false;
		}else{
			Debug.LogError("ObjectDestroier: no collider2D attached !");
		}
	}
	
	void OnCollisionEnter2D(Collision2D c){
		// Collisions use the other body's Rigidbody2D object, so colliders without a rigidbody are
		// ignored here.
		if(c.rigidbody != null){
			CheckObject(c.rigidbody.gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D c) {
		if (c.GetComponent<Rigidbody2D>() != null) {
			CheckObject(c.GetComponent<Rigidbody2D>().gameObject);
		} else if (c.GetComponent<Collider2D>() != null) {
			CheckObject(c.GetComponent<Collider2D>().gameObject);
		}
	}
	
	/// <summary>
	/// The component must be on that exact object; GetComponent searches neither children nor
	/// parents.
	/// </summary>
	void CheckObject(GameObject g){
		
		DestoryableObject2D destroyable = g.GetComponent(typeof(DestoryableObject2D)) as DestoryableObject2D;
		if(destroyable != null){
			// Destroy is deferred to the end of the frame, so destroyable can still be notified after
			// this call.
			Destroy(g);
			destroyable.DestroyByDestroier();
		}
	}
}
