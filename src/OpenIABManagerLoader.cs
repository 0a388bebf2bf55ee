/*
 * Adds an OpenIABManager component to this object during Awake.
 */
using UnityEngine;

public class OpenIABManagerLoader : MonoBehaviour
{
	void Awake()
	{
		gameObject.AddComponent<OpenIABManager>();	
	}
}
