/*
 * One rolling digit whose texture offset shows currentNumber. AnimateToNumber plays the "fan" clip
 * once per step. OnAnimationFinish replays it, advancing one digit per play and wrapping 9 to 0,
 * until currentNumber equals targetNumber.
 */
using UnityEngine;

public class KitchenMoneyNumber : MonoBehaviour {
	private int currentNumber;
	private int targetNumber;
	private Renderer[] renderers;
	
	
	private void Awake () {
		renderers = GetComponentsInChildren<Renderer>();
	}
	
	public void SetNumber (int number) {
		currentNumber = number;
		targetNumber = number;
		
		ResetTextureOffset();
	}
	
	public void AnimateToNumber (int number) {
		targetNumber = number;
		PlayAnimation();
	}
	
	private void PlayAnimation () {
		animation.Stop();
		
		float speed = 1f;
		
		// Speed grows with the steps left, so longer runs roll faster. Going down wraps forward
		// through zero: from 7 to 2, the speed is 10+2-7=5.
		if (currentNumber < targetNumber) {
			speed *= targetNumber - currentNumber;
		}
		else if (currentNumber > targetNumber) {
			speed *= 10 + targetNumber - currentNumber;
		}
		
		else {
			return;
		}
		
		animation["fan"].time = 0;
		animation["fan"].speed = speed;
		
		ResetTextureOffset();
		animation.Play();
		
		// Advances as the step starts, so currentNumber already equals targetNumber on the final
		// play, and the next call returns.
		currentNumber ++;
		if (currentNumber >= 10) {
			currentNumber = 0;
		}
	}
	
	private void OnAnimationFinish () {
		PlayAnimation();
	}
	
	private void ResetTextureOffset () {
		foreach (Renderer renderer in renderers) {
			// Digit 3 gives an offset of 0.4, so each digit moves a tenth of the texture.
			renderer.material.mainTextureOffset = new Vector2 (currentNumber / 10f + 0.1f, 0);
		}
	}
}
