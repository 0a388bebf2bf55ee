/*
 * Lets the player pour sprinkles by dragging the bottle. Starting a drag cancels running tweens,
 * starts the emitter and tips the bottle to 180 degrees over 0.3 s. Ending a drag stops the
 * emitter, turns the bottle upright and moves it back to its start position over 0.5 s. When the
 * camera reaches sight 3, a child animation plays after shakeDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class SprinkleBottle : MonoBehaviour
{
	[SerializeField] private	float					shakeDelay;
	[SerializeField] private	SprinkleEmitter			emitter;

	private Vector3	originalPosition;


	private void Start()
	{
		GetComponent<Drag>().OnDragStart += HandleOnDragStart;
		GetComponent<Drag>().OnDragEnd += HandleOnDragEnd;

		// Captured once at Start, so every drag ends with the bottle returning here.
		originalPosition = transform.position;

		CameraDrag.Instance.OnCameraReachSight += HandleOnCameraReachSight;
	}

	private void HandleOnCameraReachSight (int sightId)
	{
		if (sightId == 3)
		{
			Invoke ("PlayShakeAnimation", shakeDelay);
		}
	}

	private void PlayShakeAnimation()
	{
		GetComponentInChildren<Animation>().Play();
	}

	private void HandleOnDragStart(Drag drag)
	{
		// Cancelling first stops an unfinished return tween from moving the bottle against the new
		// rotation.
		LeanTween.cancel(this.gameObject);

		emitter.StartEmit();

		RotateDown();
	}

	private void HandleOnDragEnd(Drag drag)
	{
		LeanTween.cancel(this.gameObject);

		emitter.StopEmit();

		FlyBack();
	}

	private void RotateDown()
	{
		LeanTween.rotateZ(this.gameObject, 180f, 0.3f, new Hashtable());
	}

	private void RotateBack()
	{
		LeanTween.rotateZ(this.gameObject, 0f, 0.3f, new Hashtable());
	}

	private void FlyBack()
	{
		RotateBack();
		LeanTween.move(this.gameObject, originalPosition, 0.5f);
	}
}
