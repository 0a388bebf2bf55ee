// Stand-in for the iTween plug-in. Skeleton: declarations only.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { }
	public static void Stop(GameObject target) { }
}
