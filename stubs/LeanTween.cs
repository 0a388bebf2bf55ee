// Stand-in for the LeanTween plug-in (old 1.x API with Hashtable/object[] options). Skeleton: declarations only.
using System.Collections;
using UnityEngine;

public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInBack, easeOutBack, easeOutBounce, pingPong, once, clamp
}

public static class LeanTween
{
	public static void move(GameObject gameObject, Vector3 to, float time) { }
	public static void move(GameObject gameObject, Vector3 to, float time, Hashtable optional) { }
	public static void moveLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional) { }
	public static void moveLocal(GameObject gameObject, Vector3 to, float time, object[] optional) { }
	public static void moveLocalX(GameObject gameObject, float to, float time) { }
	public static void moveLocalY(GameObject gameObject, float to, float time, Hashtable optional) { }
	public static void moveLocalZ(GameObject gameObject, float to, float time) { }
	public static void moveLocalZ(GameObject gameObject, float to, float time, Hashtable optional) { }
	public static void scale(GameObject gameObject, Vector3 to, float time) { }
	public static void scale(GameObject gameObject, Vector3 to, float time, Hashtable optional) { }
	public static void scale(GameObject gameObject, Vector3 to, float time, object[] optional) { }
	public static void rotate(GameObject gameObject, Vector3 to, float time, Hashtable optional) { }
	public static void rotateZ(GameObject gameObject, float to, float time, Hashtable optional) { }
	public static void rotateAround(GameObject gameObject, Vector3 point, Vector3 axis, float add, float time, Hashtable optional) { }
	public static void value(GameObject gameObject, string callOnUpdate, float from, float to, float time) { }
	public static void value(GameObject gameObject, string callOnUpdate, float from, float to, float time, Hashtable optional) { }
	public static void value(GameObject gameObject, string callOnUpdate, float from, float to, float time, object[] optional) { }
	public static void cancel(GameObject gameObject) { }
	public static bool isTweening(GameObject gameObject) { return false; }
}
