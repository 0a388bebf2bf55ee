using UnityEngine;
using System.Collections;

public class iTweenParams
{
	public bool isLocal;
	public float time;
	public Vector3 position;

	public Hashtable ToHash() { return new Hashtable(); }
}
