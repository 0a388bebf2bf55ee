using UnityEngine;

/// <summary>
/// Spins bladeModel while on; after TurnOffBlade it spins down at half the acceleration it spun up
/// with.
/// </summary>
public class BlenderBlade : MonoBehaviour {
	
	[SerializeField]
	private float acceleration;
	[SerializeField]
	private float maxSpeed;
	[SerializeField]
	private Vector3 rotateAxis;
	[SerializeField]
	private GameObject bladeModel;
	
	private bool active = false;
	private float currentSpeed = 0;
	
	void Start(){}
	
	void Update(){
		if(active){
			if(currentSpeed < maxSpeed){
				currentSpeed += acceleration*Time.deltaTime;
			}else{
				currentSpeed = maxSpeed;
			}
		}else{
			if(currentSpeed > 0){
				currentSpeed -= acceleration*0.5f*Time.deltaTime;
			}else{
				currentSpeed = 0;
			}
		}
		
		// A speed that overshoots maxSpeed on its last acceleration step, or a small negative speed
		// left from the last decay step, skips rotation for that frame.
		if(currentSpeed > 0 && currentSpeed <= maxSpeed){
			bladeModel.transform.Rotate(rotateAxis*currentSpeed*Time.deltaTime);
		}
	}
	
	public void TurnOnBlade(){
		active = true;
	}
	
	public void TurnOffBlade(){
		active = false;
	}
}
