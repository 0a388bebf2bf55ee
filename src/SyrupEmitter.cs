/*
 * Pours syrup blobs and gives them their physics. Each emission spawns a SyrupMetaBall from a
 * prefab, moves it into the ice-cream camera's space, tilts it 45 degrees, pushes it with
 * startForce, scales and parents it, and tints it with the next colour from a cycling list. The
 * sky then takes the colour after that one. A blob ignores triggers for 0.3 s, floats with high
 * drag while it overlaps a collider, and falls slowly otherwise.
 */
using UnityEngine;

public class SyrupEmitter : IcecreamEmitter
{
	[SerializeField]	private Color[]						colors;
	[SerializeField]	private SyrupMetaBall				syrupPrefab;

	[SerializeField]	private string						soundEffectName;

	private int		colorIndex;

	[SerializeField]	private float						syrupSize = 1f;

	[SerializeField]	private Vector3						startForce = Vector3.zero;


	/// <summary>
	/// Static, so all syrup emitters share one 0.2 s pause on the rhythm effect sound.
	/// </summary>
	private static bool		enableSound = true;


	protected override void OnEmitStart ()
	{
		IcecreamSoundEffectHelper.PlayEffectSoundInShop (soundEffectName, SoundEffectType.Syrup);

		// Every pour starts the colour cycle from the first colour.
		colorIndex = 0;
	}

	protected override void TryEmitNewObject ()
	{
		Vector3 startPosition;

		if (GetStartPosition (out startPosition))
		{
			EmitNewSyrup (startPosition);

			ChangeSkyColor ();
		}
	}

	/// <summary>
	/// The rhythm effect plays at most once per 0.2 s across emitters, while the pour sound plays
	/// for every blob at a pitch of 0.8 to 1.2.
	/// </summary>
	private void EmitNewSyrup (Vector3 startPosition)
	{
		if (enableSound)
		{
			IcecreamSoundEffectHelper.PlayEffectSoundInShop (soundEffectName, SoundEffectType.Syrup);
			enableSound = false;

			Invoke ("EnableSound", 0.2f);
		}

		float pitchScale = Random.Range (0.8f, 1.2f);
		SoundManager.PlayOneShot("poursyrup", "shop", -1f, 0f, pitchScale);

		GameObject go = (GameObject)Instantiate (syrupPrefab.gameObject);
		go.transform.position = startPosition;

		go.transform.position = IcecreamHelper.Instance.IcecreamCamera.ViewportToWorldPoint (Camera.main.WorldToViewportPoint (go.transform.position));
		go.transform.Rotate (0f, 0f, 45f);
		go.rigidbody2D.AddForce (startForce);
		go.transform.localScale	= Vector3.one * syrupSize;

		go.transform.parent		= Icecream.Instance.SyrupParent;
		go.GetComponentInChildren<SpriteRenderer>().color = GetSyrupColor ();
	}

	/// <summary>
	/// With three colours, successive calls return indexes 0, 1, 2, 0; colors must not be empty.
	/// </summary>
	private Color GetSyrupColor()
	{
		Color color = colors[colorIndex];
		colorIndex ++;

		if (colorIndex >= colors.Length)
		{
			colorIndex = 0;
		}

		return color;
	}

	private void EnableSound()
	{
		enableSound = true;
	}

	private void OnDestroy()
	{
		// A pending EnableSound dies with this emitter, so the shared flag is set back here.
		enableSound = true;
	}

	/// <summary>
	/// Runs after GetSyrupColor has advanced colorIndex, so the sky shows the colour the next blob
	/// will get.
	/// </summary>
	private void ChangeSkyColor()
	{
		IcecreamSkyController.Instance.SetSkyColor (colors[colorIndex]);
	}
}

public class SyrupMetaBall : MonoBehaviour, DestoryableObject2D
{
	private Transform icecreamBall;


	void DestoryableObject2D.DestroyByDestroier()
	{
	}

	private void Start()
	{
		// With the collider off for 0.3 s after spawning, no trigger events fire before then.
		collider2D.enabled = false;
		Invoke ("EnableCollider", 0.3f);
	}

	private void EnableCollider()
	{
		collider2D.enabled = true;
	}

	private void OnTriggerEnter2D (Collider2D c)
	{
		// Remembers the last collider entered; DisablePhysics later attaches the blob to it.
		icecreamBall = c.collider2D.transform;

		rigidbody2D.gravityScale = 0f;

		rigidbody2D.drag = 10f;

		// Pushes sideways, away from the other collider's position, with a strength of 1 to 2
		// times the offset.
		Vector3 direction = transform.position - c.transform.position;
		direction.y = 0f;
		rigidbody2D.AddForce (direction * Random.Range (1f, 2f));
	}

	/// <summary>
	/// Leaving any collider clears the stored transform and restores gravity 0.2 and zero drag.
	/// </summary>
	private void OnTriggerExit2D(Collider2D c)
	{
		icecreamBall = null;
		rigidbody2D.gravityScale = 0.2f;
		rigidbody2D.drag = 0f;
	}

	/// <summary>
	/// A blob that is touching something becomes a kinematic child of it; a loose blob is
	/// destroyed.
	/// </summary>
	public void DisablePhysics()
	{
		if (icecreamBall != null)
		{
			transform.parent = icecreamBall;

			collider2D.enabled = false;
			rigidbody2D.isKinematic = true;
		}
		else
		{
			Destroy (gameObject);
		}
	}
}
