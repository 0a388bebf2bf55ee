using UnityEngine;
using System.Collections;

/// <summary>
/// Options for one iTween move; ToHash turns them into the option Hashtable that iTween reads.
/// </summary>
public class iTweenParams
{
	public bool isLocal;
	public float time;
	public Vector3 position;

	public Hashtable ToHash()
	{
		return iTween.Hash("islocal", isLocal, "time", time, "position", position);
	}
}
