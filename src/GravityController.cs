/*
 * Tilts 2D and 3D physics gravity to follow the device accelerometer, within a set angle of the
 * default. StartChangeGravity saves the current gravity and turns on per-frame steering in Update.
 * StopChangeGravity, or destroying the object, puts the saved gravity back.
 */
using UnityEngine;

public class GravityController : MonoBehaviour
{
	[SerializeField]
	private float maxChangeAngle = 10;
	
	private Vector2 targetGravityDir;
	private Vector2 defaultGravityDir;
	private Vector3 defaultGravityDir3D;
	private bool changeGravity;
	
	private void Update()
	{
		if(changeGravity) ChangeGravity();
	}
	
	private void OnDestroy()
	{
		StopChangeGravity();
	}
	
	public void StartChangeGravity()
	{
		changeGravity = true;
		defaultGravityDir = Physics2D.gravity;
		defaultGravityDir3D = Physics.gravity;
	}
	
	public void StopChangeGravity()
	{
		if(changeGravity)
		{
			changeGravity = false;
			Physics2D.gravity = defaultGravityDir;
			Physics.gravity = defaultGravityDir3D;
		}
	}
	
	private void ChangeGravity()
	{
		if(Mathf.Abs(Input.acceleration.y) > -0.2f && Mathf.Abs(Input.acceleration.x) < 0.2f)
		{
			targetGravityDir = defaultGravityDir;
		}
		else if(Vector2.Angle(Input.acceleration, defaultGravityDir) > maxChangeAngle)
		{
			int sign = 1;
			if(Input.acceleration.x < 0) sign = -1;
			// Past the limit, gravity is pinned maxChangeAngle from straight down on the tilt
			// side. With 10, tan(10°)≈0.18 gives (±0.18, -1), normalized and scaled to the default
			// strength.
			targetGravityDir = new Vector2(Mathf.Tan(maxChangeAngle * Mathf.Deg2Rad) * sign, -1).normalized * defaultGravityDir.magnitude;
		}
		else
		{
			targetGravityDir = Input.acceleration.normalized * defaultGravityDir.magnitude;
		}
		
		// Closes 20% of the remaining gap each frame, so changes are smoothed and depend on frame
		// rate.
		Physics2D.gravity = Vector2.Lerp(Physics2D.gravity, targetGravityDir, 0.2f);
		Physics.gravity = Physics2D.gravity;	
	}
	
}
