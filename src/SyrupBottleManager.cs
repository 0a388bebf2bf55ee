/*
 * Enables or disables touch on every SyrupBottle under this object through its collider; the
 * bottles are found once in Start.
 */
using UnityEngine;

public class SyrupBottleManager : MonoBehaviour
{
	private SyrupBottle[]	bottles;


	private void Start()
	{
		bottles = GetComponentsInChildren<SyrupBottle>();
	}

	public void DisableTouch()
	{
		foreach (SyrupBottle bottle in bottles)
		{
			bottle.collider.enabled = false;
		}
	}

	public void EnableTouch()
	{
		foreach (SyrupBottle bottle in bottles)
		{
			bottle.collider.enabled = true;
		}
	}
}
