/*
 * Emits pooled sprinkle objects while the bottle is moving fast enough. Through its
 * IcecreamEmitter overrides, each emission plays a pour sound at a random pitch, places a sprinkle
 * in the ice-cream camera's space, and launches it upward with spin. It also starts sky sprinkles
 * of the same type.
 */
using UnityEngine;

public class SprinkleEmitter : IcecreamEmitter
{
	[SerializeField]	private SprinkleType				type;
	[SerializeField]	private string						soundEffectName;
	[SerializeField]	private float						forceOnY = 10f;

	protected override void OnEmitStart ()
	{
		IcecreamSoundEffectHelper.PlayEffectSoundInShop (soundEffectName, SoundEffectType.Sprinkle);
	}

	protected override bool MoveTrigger ()
	{
		bool triggered = false;		

		// The Vector2 conversion drops z. Moving 0.5 units in a 0.02 s frame gives 25, which
		// triggers when triggerSpeed is 25 or less.
		triggered = (Vector2.Distance (transform.position, lastPosition) / Time.deltaTime) >= triggerSpeed;

		// Updated on every call, so the next check measures only the latest frame.
		lastPosition = transform.position;

		return triggered;
	}

	protected override void TryEmitNewObject ()
	{
		Vector3 startPosition;

		if (GetStartPosition (out startPosition))
		{
			EmitNewSprinkle (startPosition);

			StartSkySprinkle ();
		}
	}

	private void EmitNewSprinkle (Vector3 startPosition)
	{
		// When the pool returns null, this emission is skipped, sound included.
		GameObject go = ObjectsPoolerScript.current.GetPooledObject();

		if (go != null)
		{
			float pitchScale = Random.Range (0.8f, 1.2f);
			SoundManager.Play("poursprinkle", "shop", -1f, false, 0f, pitchScale);

			go.GetComponent<Sprinkle>().Initialize (type, soundEffectName);
			go.rigidbody.isKinematic = false;

			// Jitters the spawn point by up to 0.1 on x and up to 0.2 toward negative z.
			startPosition.x += Random.Range (-0.1f, 0.1f);
			startPosition.z += Random.Range (-0.2f, 0f);
			go.transform.position = startPosition;

			// Keeps the point's viewport position and depth from the main camera, but rebuilds it
			// in the ice-cream camera's world.
			go.transform.position = IcecreamHelper.Instance.IcecreamCamera.ViewportToWorldPoint (Camera.main.WorldToViewportPoint (go.transform.position));
			// The default forceOnY of 10 gives 8 to 12; the integer Random.Range gives a torque of
			// 80 to 119.
			go.rigidbody.AddForce (new Vector3 (0f, forceOnY* Random.Range (0.8f, 1.2f), 0f));
			go.rigidbody.AddTorque (Vector3.forward * Random.Range (80, 120));
		}
	}

	private void StartSkySprinkle()
	{
		IcecreamSkyController.Instance.StartEmitSprinlkes (type);
	}
}
