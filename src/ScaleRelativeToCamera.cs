using UnityEngine;

/// <summary>
/// Script using for billboard.
/// This script keep object size always same with perspective camera.
/// This script only be used with static object. You will got some error
/// when billboard script attach with moving object.
/// </summary>


[AddComponentMenu("Elvatix/MagicBox/Scale Relative To Camera")]
public class ScaleRelativeToCamera : MonoBehaviour {
	
	public delegate void DestroyHandler();
	
	public event DestroyHandler OnScriptDestroy;
	
	[SerializeField]
	private bool startAutomaticly = true;
	
	private Vector3 initialScale; //initial object scale
	private float initialDistance; //distance from object to camera
	private Camera cam;
	private float distance;
	private Plane plane;
	private bool start = false;
	
	void Start(){
		if(startAutomaticly){
			Initialize();
		}
	}
	
	void OnDestroy(){
		if( OnScriptDestroy != null ){
			OnScriptDestroy();
		}
	}
	
	
	/// <summary>
	/// Needs Camera.main to exist. The scale and distance taken here become the reference for every
	/// later frame.
	/// </summary>
	public void Initialize(){
		start = true;
		cam = Camera.main;
		initialScale = transform.localScale;
		Plane plane = new Plane(cam.transform.forward, cam.transform.position);
		initialDistance = plane.GetDistanceToPoint(transform.position);
	}
	
	/// <summary>
	/// Applies one last scale and then freezes the object at that size.
	/// </summary>
	public void Stop(){
		ChangeScale();
		start = false;
	}
	
	void Update(){
		ChangeScale();
	}
	
	/// <summary>
	/// Scale grows with distance to the camera plane. With a start scale of 1 at distance 10, at
	/// distance 20 the scale is 2. An initialDistance of zero divides by zero.
	/// </summary>
	void ChangeScale(){
		if(start){
			plane = new Plane(cam.transform.forward, cam.transform.position);
			distance = plane.GetDistanceToPoint(transform.position);
			transform.localScale = initialScale * distance / initialDistance;
		}
	}
}
