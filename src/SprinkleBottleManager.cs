/*
 * Turns touch on or off for every SprinkleBottle under this object by toggling each bottle's
 * collider; the bottles are gathered once in Start.
 */
using UnityEngine;

public class SprinkleBottleManager : MonoBehaviour
{
	private SprinkleBottle[]	bottles;


	private void Start()
	{
		bottles = GetComponentsInChildren<SprinkleBottle>();
	}

	public void DisableTouch()
	{
		foreach (SprinkleBottle bottle in bottles)
		{
			bottle.collider.enabled = false;
		}
	}

	public void EnableTouch()
	{
		foreach (SprinkleBottle bottle in bottles)
		{
			bottle.collider.enabled = true;
		}
	}
}
