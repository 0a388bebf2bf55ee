/*
 * Runs the eating step: setup fades the shadows in, hides Home, shows confetti and readies the
 * animal, and start enables eating. IcecreamEaten reverses the shadow and Home changes, and
 * EatIcecreamSceneDone then moves to the cash register.
 */
using UnityEngine;

public class EatIcecreamScene : ShopScene 
{
	[SerializeField]
	private SpriteRenderer[] shadows;
	
	[SerializeField]
	private Confetti confetti;
	
	public override void InitializeScene ()
	{
		ShowShadow ();
		
		InGameUI.HideUIButton(UIButtonType.Home);
		
		confetti.ShowConfetti();
		
		IcecreamAnimalManager.AnimalInstance.ReadyToEatIcecream();
	}
	
	public override void StartScene ()
	{
		Icecream.Instance.EnableEating();
	}
	
	private void ShowShadow()
	{
		LeanTween.value(gameObject, "UpdateShadowAlpha" ,0,0.7f, 2f);
	}

	/// <summary>
	/// The tweens invoke this by name. Every shadow takes the first shadow's RGB with the new
	/// alpha, so shadows needs at least one entry.
	/// </summary>
	private void UpdateShadowAlpha(float alpha)
	{
		Color c = shadows[0].color;
		c.a = alpha;
		
		foreach (SpriteRenderer shadow in shadows)
		{
			shadow.color = c;
		}
	}
	
	public void IcecreamEaten()
	{
		HideShadow ();
		
		InGameUI.ShowUIButton(UIButtonType.Home);
		
		IcecreamAnimalManager.AnimalInstance.FinishEatingIcecream();
	}
	
	public void EatIcecreamSceneDone()
	{
		CameraDrag.Instance.DisableSyrupCamera();
		SceneStepManager.GoToScene(SceneType.CashRegisterScene, 2);
	}
	
	private void HideShadow()
	{
		LeanTween.value(gameObject, "UpdateShadowAlpha" ,0.7f,0, 1.5f);
	}
}
