/*
 * Each frame, sets target's local y to yAdvertise while SuperAwesomeManager's banner shows and to
 * yNormal otherwise, keeping x and z. target defaults to this transform.
 */
using UnityEngine;

public class SuperAwesomePosition : MonoBehaviour {
	public Transform target;
	public float yNormal;
	public float yAdvertise;
	// Use this for initialization
	void Start () {
		if(target == null)
		{
			target = transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(target != null)
		{
			target.localPosition = new Vector3(target.localPosition.x, yNormal, target.localPosition.z);
			// Reading Instance creates the manager if none exists yet.
			if(SuperAwesomeManager.Instance.IsBannerShowing)
			{
				target.localPosition = new Vector3(target.localPosition.x, yAdvertise, target.localPosition.z);
			}
		}
	}
}
