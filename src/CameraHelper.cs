using UnityEngine;

public static class CameraHelper
{
	/// <summary>
	/// Raised each time a camera reaches its target. Handlers may unsubscribe while it is raised.
	/// </summary>
	public static event OnStepsCompleted OnCameraMoveFinish;

	/// <summary>
	/// Brings the camera to the target camera's position, rotation and field of view over time
	/// seconds, at once (and raising OnCameraMoveFinish before returning) for 0. A new move of the
	/// same camera replaces one still running, which then never finishes.
	/// </summary>
	public static void MoveCamera(Camera camera, Camera target, float time)
	{
		CameraMove move = camera.GetComponent<CameraMove>();
		if (move == null)
		{
			move = camera.gameObject.AddComponent<CameraMove>();
		}
		move.Begin(target, time);
	}

	/// <summary>
	/// Sits on the moved camera's object and moves it a step each frame, in a straight line from
	/// where the move began.
	/// </summary>
	private class CameraMove : MonoBehaviour
	{
		private Camera target;
		private Vector3 startPosition;
		private Quaternion startRotation;
		private float startFieldOfView;
		private float duration;
		private float elapsed;

		public void Begin(Camera target, float time)
		{
			this.target = target;
			startPosition = camera.transform.position;
			startRotation = camera.transform.rotation;
			startFieldOfView = camera.fieldOfView;
			duration = time;
			elapsed = 0f;
			enabled = true;
			Step(0f);
		}

		void Update()
		{
			Step(Time.deltaTime);
		}

		private void Step(float deltaTime)
		{
			elapsed += deltaTime;
			float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;

			camera.transform.position = Vector3.Lerp(startPosition, target.transform.position, t);
			camera.transform.rotation = Quaternion.Slerp(startRotation, target.transform.rotation, t);
			camera.fieldOfView = Mathf.Lerp(startFieldOfView, target.fieldOfView, t);

			if (t >= 1f)
			{
				enabled = false;
				if (OnCameraMoveFinish != null)
				{
					OnCameraMoveFinish();
				}
			}
		}
	}
}
