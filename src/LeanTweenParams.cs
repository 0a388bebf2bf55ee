using UnityEngine;
using System.Collections;

public class LeanTweenParams
{
	public LeanTweenType easeType;
	public string onComplete;
	public object onCompleteParams;
	public GameObject onCompleteTarget;
	public float delay;
	public AnimationCurve animationCurve;

	public Hashtable ToHash() { return new Hashtable(); }
}
