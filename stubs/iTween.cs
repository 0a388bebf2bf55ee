// Stand-in for the iTween plug-in: MoveTo to a position or along a path, Stop and Hash, run by the tween engine in
// LeanTween.cs. Keys read: "position" or "path" (Vector3[], walked from where the object is, one equal share of the
// time per leg), "time", "islocal" (local position), "oncomplete" and "oncompleteparams" (sent by name to the moved
// object). Every move is linear, the only ease the game names.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args) { return Tween.Hash(args); }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = args["islocal"] is bool b && b;
		Vector3[] path = args["path"] as Vector3[] ?? new Vector3[] { (Vector3)args["position"] };
		Vector3[] points = new Vector3[path.Length + 1];
		path.CopyTo(points, 1);
		Tween t = new Tween(target, true)
		{
			time = Convert.ToSingle(args["time"]),
			begin = () => points[0] = local ? tr.localPosition : tr.position,
			set = e =>
			{
				float leg = e * path.Length;
				int i = Math.Min((int)leg, path.Length - 1);
				Vector3 p = points[i] + (points[i + 1] - points[i]) * (leg - i);
				if (local) tr.localPosition = p;
				else tr.position = p;
			},
			onComplete = args["oncomplete"] as string,
			onCompleteParam = args["oncompleteparams"],
			hasParam = args.ContainsKey("oncompleteparams"),
		};
		Tween.Start(t);
	}

	/// <summary>Stops the object's iTween moves where they are, without their callbacks.</summary>
	public static void Stop(GameObject target) { Tween.Stop(target, true); }
}
