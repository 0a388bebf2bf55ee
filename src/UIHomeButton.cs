/*
 * A home button with a back side. The first touch flips it over with a 0.5-second shader blend,
 * touches pass to UIButton only while it is in Normal, and it flips back 2 seconds after the turn
 * finishes.
 */
using UnityEngine;

public class UIHomeButton : UIButton {
	[SerializeField]
	private Renderer r;
	
	/// <summary>
	/// Touches are ignored while Turning, and AllowBack is true only in Normal.
	/// </summary>
	private enum State
	{
		BackSide,
		Turning,
		Normal,
	}
	
	private State state;
	
	public void TouchByBackButton()
	{
		// Ignores the back button while the button is hidden, because HideButton disables the
		// collider.
		if(collider.enabled)
		{
			OnTouch(null);
		}
	}
	
	protected override void OnTouch(UnityInputDetectorTouch touch)
	{
		if(state == State.BackSide)
		{
			TurnAround();
		}
		else if(state == State.Normal)
		{
			base.OnTouch(touch);
		}
	}
	
	public override void ShowButton ()
	{
		renderer.enabled = true;
		collider.enabled = true;
	}
	
	public override void HideButton ()
	{
		renderer.enabled = false;
		collider.enabled = false;
	}
	
	public void TurnAround()
	{
		state = State.Turning;
		LeanTweenParams ltp = new LeanTweenParams();
		ltp.onComplete = "OnTurnBackFinish";
		ltp.easeType = LeanTweenType.linear;
		// LeanTween calls UpdateBlend and OnTurnBackFinish by name, so renaming either breaks the
		// flip.
		LeanTween.value(this.gameObject, "UpdateBlend", 0f, 1f, 0.5f, ltp.ToHash());
	}
	
	private void UpdateBlend(float blend)
	{
		r.material.SetFloat("_Blend", blend);
	}
	
	private void OnTurnBackFinish()
	{
		state = State.Normal;
		Invoke("TurnBack", 2f);
	}
	
	private void TurnBack()
	{
		// The state is BackSide as soon as the reverse tween starts, so a touch during it starts
		// TurnAround again.
		state = State.BackSide;
		LeanTweenParams ltp = new LeanTweenParams();
		ltp.easeType = LeanTweenType.linear;
		LeanTween.value(this.gameObject, "UpdateBlend", 1f, 0f, 0.5f, ltp.ToHash());
	}
	
	public bool AllowBack()
	{
		return state == State.Normal;
	}
}
