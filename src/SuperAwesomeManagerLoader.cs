/*
 * Adds a SuperAwesomeManager component to this object during Awake.
 */
using UnityEngine;

public class SuperAwesomeManagerLoader : MonoBehaviour
{
	void Awake()
	{
		gameObject.AddComponent<SuperAwesomeManager>();	
	}
}
