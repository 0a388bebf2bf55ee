using UnityEngine;
using System.Collections;

/// <summary>
/// Options for one LeanTween call; ToHash turns them into the option Hashtable that LeanTween reads. The ease is
/// always given (a curve, when set, instead of easeType); the other options only when set.
/// </summary>
public class LeanTweenParams
{
	public LeanTweenType easeType;
	public string onComplete;
	public object onCompleteParams;
	public GameObject onCompleteTarget;
	public float delay;
	public AnimationCurve animationCurve;

	public Hashtable ToHash()
	{
		Hashtable hash = new Hashtable();
		hash["ease"] = animationCurve != null ? (object)animationCurve : easeType;
		if (onComplete != null) hash["onComplete"] = onComplete;
		if (onCompleteParams != null) hash["onCompleteParam"] = onCompleteParams;
		if (onCompleteTarget != null) hash["onCompleteTarget"] = onCompleteTarget;
		if (delay > 0) hash["delay"] = delay;
		return hash;
	}
}
