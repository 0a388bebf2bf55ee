// Stand-in for the LeanTween plug-in (old 1.x API, options as a Hashtable or a key/value object[]), and the small
// tween engine that the iTween stand-in shares. Tweens run in the engine's frame loop after the scripts' Update;
// completion callbacks and value updates are sent by method name (private methods too), as the plug-in does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear, easeOutQuad, easeInBack, easeOutBack, easeOutBounce, pingPong
}

/// <summary>
/// Options read: "ease" (a LeanTweenType or an AnimationCurve; linear when missing), "delay" (seconds before the
/// tween starts and takes its start values), "repeat" (passes; with "loopType" pingPong every other pass runs
/// backwards, so 2 goes there and back), "onComplete" (method name), "onCompleteParam" and "onCompleteTarget" (the
/// object the callback goes to instead of the tweened one).
/// </summary>
public static class LeanTween
{
	public static void move(GameObject gameObject, Vector3 to, float time) { move(gameObject, to, time, (Hashtable)null); }

	public static void move(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		Towards(gameObject, to, time, optional, t => t.position, (t, v) => t.position = v);
	}

	public static void moveLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		Towards(gameObject, to, time, optional, t => t.localPosition, (t, v) => t.localPosition = v);
	}

	public static void moveLocal(GameObject gameObject, Vector3 to, float time, object[] optional) { moveLocal(gameObject, to, time, Tween.Hash(optional)); }

	public static void moveLocalX(GameObject gameObject, float to, float time) { Along(gameObject, Vector3.right, to, time, null, false); }
	public static void moveLocalY(GameObject gameObject, float to, float time, Hashtable optional) { Along(gameObject, Vector3.up, to, time, optional, false); }
	public static void moveLocalZ(GameObject gameObject, float to, float time) { moveLocalZ(gameObject, to, time, null); }
	public static void moveLocalZ(GameObject gameObject, float to, float time, Hashtable optional) { Along(gameObject, Vector3.forward, to, time, optional, false); }

	public static void scale(GameObject gameObject, Vector3 to, float time) { scale(gameObject, to, time, (Hashtable)null); }

	public static void scale(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		Towards(gameObject, to, time, optional, t => t.localScale, (t, v) => t.localScale = v);
	}

	public static void scale(GameObject gameObject, Vector3 to, float time, object[] optional) { scale(gameObject, to, time, Tween.Hash(optional)); }

	/// <summary>Turns the object to these world euler angles the short way round.</summary>
	public static void rotate(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		Transform tr = gameObject.transform;
		Quaternion from = Quaternion.identity;
		Vector3 axis = Vector3.up;
		float angle = 0;
		Add(gameObject, time, optional, () =>
		{
			from = tr.rotation;
			Quaternion d = Quaternion.Euler(to) * Quaternion.Inverse(from);
			if (d.w < 0) d = new Quaternion(-d.x, -d.y, -d.z, -d.w);
			angle = 2f * (float)Math.Acos(Mathf.Clamp(d.w, -1, 1)) * Mathf.Rad2Deg;
			if (angle > 1e-4f) axis = new Vector3(d.x, d.y, d.z);
		}, e => tr.rotation = Quaternion.AngleAxis(angle * e, axis) * from);
	}

	/// <summary>Tweens the local z euler angle from its value at the start to this one.</summary>
	public static void rotateZ(GameObject gameObject, float to, float time, Hashtable optional) { Along(gameObject, Vector3.forward, to, time, optional, true); }

	/// <summary>Turns the object by add degrees about the world axis through point.</summary>
	public static void rotateAround(GameObject gameObject, Vector3 point, Vector3 axis, float add, float time, Hashtable optional)
	{
		Transform tr = gameObject.transform;
		float turned = 0;
		Add(gameObject, time, optional, null, e =>
		{
			Quaternion q = Quaternion.AngleAxis(add * e - turned, axis);
			turned = add * e;
			tr.position = point + q * (tr.position - point);
			tr.rotation = q * tr.rotation;
		});
	}

	public static void value(GameObject gameObject, string callOnUpdate, float from, float to, float time) { value(gameObject, callOnUpdate, from, to, time, (Hashtable)null); }

	/// <summary>Sends the current value to callOnUpdate on the object every frame.</summary>
	public static void value(GameObject gameObject, string callOnUpdate, float from, float to, float time, Hashtable optional)
	{
		Add(gameObject, time, optional, null, e => gameObject.SendMessage(callOnUpdate, from + (to - from) * e, true));
	}

	public static void value(GameObject gameObject, string callOnUpdate, float from, float to, float time, object[] optional)
	{
		value(gameObject, callOnUpdate, from, to, time, Tween.Hash(optional));
	}

	/// <summary>Stops the object's tweens where they are, without their callbacks.</summary>
	public static void cancel(GameObject gameObject) { Tween.Stop(gameObject, false); }

	public static bool isTweening(GameObject gameObject) { return Tween.IsRunning(gameObject, false); }

	static void Towards(GameObject go, Vector3 to, float time, Hashtable optional, Func<Transform, Vector3> get, Action<Transform, Vector3> put)
	{
		Transform tr = go.transform;
		Vector3 from = Vector3.zero;
		Add(go, time, optional, () => from = get(tr), e => put(tr, from + (to - from) * e));
	}

	/// <summary>Tweens one component of the local position or local euler angles; the others stay free.</summary>
	static void Along(GameObject go, Vector3 axis, float to, float time, Hashtable optional, bool angles)
	{
		Transform tr = go.transform;
		float from = 0;
		Add(go, time, optional, () => from = Vector3.Dot(angles ? tr.localEulerAngles : tr.localPosition, axis), e =>
		{
			Vector3 v = angles ? tr.localEulerAngles : tr.localPosition;
			v += axis * (from + (to - from) * e - Vector3.Dot(v, axis));
			if (angles) tr.localEulerAngles = v;
			else tr.localPosition = v;
		});
	}

	static void Add(GameObject go, float time, Hashtable optional, Action begin, Action<float> set)
	{
		Tween t = new Tween(go, false) { time = time, begin = begin, set = set };
		if (optional != null)
		{
			if (optional["ease"] != null) t.ease = optional["ease"];
			if (optional["delay"] != null) t.delay = Convert.ToSingle(optional["delay"]);
			if (optional["repeat"] != null) t.passes = Convert.ToInt32(optional["repeat"]);
			t.pingPong = optional["loopType"] is LeanTweenType loop && loop == LeanTweenType.pingPong;
			t.onComplete = optional["onComplete"] as string;
			t.hasParam = optional.ContainsKey("onCompleteParam");
			t.onCompleteParam = optional["onCompleteParam"];
			if (optional["onCompleteTarget"] is GameObject target) t.onCompleteTarget = target;
		}
		Tween.Start(t);
	}
}

/// <summary>
/// One running tween of either plug-in. After its delay, begin takes the start values; then every frame set gets
/// the eased progress (0 to 1, beyond for the back eases). At the end it is removed before its callback is sent, so
/// the callback may start a new tween. A tween whose object is destroyed ends silently.
/// </summary>
internal sealed class Tween
{
	static readonly List<Tween> running = new List<Tween>();

	internal readonly GameObject gameObject;
	readonly bool iTween;
	internal float time, delay;
	internal object ease;
	internal int passes = 1;
	internal bool pingPong;
	internal Action begin;
	internal Action<float> set;
	internal string onComplete;
	internal object onCompleteParam;
	internal bool hasParam;
	internal GameObject onCompleteTarget;
	float elapsed;
	bool begun;

	static Tween() { Host.AddSystem(Step); }

	internal Tween(GameObject gameObject, bool iTween)
	{
		this.gameObject = gameObject;
		this.iTween = iTween;
		onCompleteTarget = gameObject;
	}

	/// <summary>Options given as a key/value list, as a Hashtable.</summary>
	internal static Hashtable Hash(object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	internal static void Start(Tween t) { running.Add(t); }

	internal static void Stop(GameObject go, bool iTween) { running.RemoveAll(t => ReferenceEquals(t.gameObject, go) && t.iTween == iTween); }

	internal static bool IsRunning(GameObject go, bool iTween) { return running.Exists(t => ReferenceEquals(t.gameObject, go) && t.iTween == iTween); }

	static void Step(float deltaTime)
	{
		foreach (Tween t in running.ToArray())
		{
			if (!running.Contains(t)) continue;
			if (t.gameObject == null)
			{
				running.Remove(t);
				continue;
			}
			float run = deltaTime;
			if (t.delay > 0)
			{
				t.delay -= deltaTime;
				if (t.delay > 0) continue;
				run = -t.delay;
			}
			if (!t.begun)
			{
				t.begun = true;
				t.begin?.Invoke();
			}
			t.elapsed += run;
			float done = t.time > 0 ? t.elapsed / t.time : t.passes;
			bool finished = done >= t.passes;
			int pass = finished ? t.passes - 1 : (int)done;
			float p = finished ? 1f : done - pass;
			if (t.pingPong && pass % 2 == 1) p = 1f - p;
			t.set(Ease(t.ease, p));
			if (!finished) continue;
			running.Remove(t);
			if (!string.IsNullOrEmpty(t.onComplete) && t.onCompleteTarget != null)
				t.onCompleteTarget.SendMessage(t.onComplete, t.onCompleteParam, t.hasParam);
		}
	}

	static float Ease(object ease, float t)
	{
		const float s = 1.70158f;
		if (ease is AnimationCurve curve) return curve.Evaluate(t);
		switch (ease is LeanTweenType type ? type : LeanTweenType.linear)
		{
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
			case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case LeanTweenType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}
}
