/*
 * Fades a blend value on this object's material from 0 to 1 over a given time, with LeanTween
 * calling UpdateBackGroundBlend by name each step.
 */
using UnityEngine;

public class IntroBackGround : MonoBehaviour
{
	private Renderer backGround;

	private void Start()
	{
		this.backGround = base.GetComponent<Renderer>();
	}

	public void BlurBackGround(float time)
	{
		LeanTween.value(base.gameObject, "UpdateBackGroundBlend", 0f, 1f, time);
	}

	private void UpdateBackGroundBlend(float blend)
	{
		this.backGround.material.SetFloat("_Blend", blend);
	}
}
