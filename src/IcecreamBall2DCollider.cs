/*
 * Marks a 2D collider as part of a scoop or the cone and forwards two events: contact with a
 * frozen collider, and destruction by a destroyer. Cone colliders start frozen in Start.
 */
using UnityEngine;

public class IcecreamBall2DCollider : MonoBehaviour,DestoryableObject2D {
	[SerializeField]
	private bool cone;
	public bool Cone{get{return cone;}}

    public delegate void Ball2DColliderHandler(IcecreamBall2DCollider c,bool cone);

    public delegate void Ball2DColliderDestroyHandler();

    public event Ball2DColliderHandler OnBallTriggerEnter;
    public event Ball2DColliderDestroyHandler OnColliderDestroy;

	void DestoryableObject2D.DestroyByDestroier(){
		if(OnColliderDestroy!=null){
			OnColliderDestroy();
		}
	}

	[HideInInspector]
	public bool freezed;

	void Start () {
		if(cone){
			freezed=true;
		}
	}

	/// <summary>
	/// Only colliders that carry this component and are frozen raise OnBallTriggerEnter, which
	/// passes that collider and its cone flag.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider){
		IcecreamBall2DCollider c = collider.collider2D.GetComponent<IcecreamBall2DCollider>();
		if(c!=null){
			if(c.freezed){
                if (OnBallTriggerEnter!=null) OnBallTriggerEnter.Invoke(c,c.cone);
			}
		}
	}
}
