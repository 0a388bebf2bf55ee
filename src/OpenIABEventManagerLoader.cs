/*
 * Adds an OpenIABEventManager component to this object during Awake.
 */
using UnityEngine;

public class OpenIABEventManagerLoader : MonoBehaviour
{
	void Awake()
	{
		gameObject.AddComponent<OpenIABEventManager>();	
	}
}
