/*
 * Splits a number into decimal digits, least significant first into numbers[0]. With four wheels,
 * 305 becomes 5,0,3,0. Digits beyond the last wheel are dropped.
 */
using UnityEngine;

public class KitchenMoneyPanel : MonoBehaviour {
	[SerializeField]
	private KitchenMoneyNumber[] numbers;
	
	
	public void SetNumber (int number) {
		for (int i = 0; i < numbers.Length; i ++) {
			if (number != 0) {
				numbers[i].SetNumber(number % 10);
				number /= 10;
			}
			else {
				numbers[i].SetNumber(0);
			}
		}
	}
	
	public void AnimateToNumber (int number) {
		for (int i = 0; i < numbers.Length; i ++) {
			if(number != 0) {
				numbers[i].AnimateToNumber(number % 10);
				number /= 10;
			}
			else {
				numbers[i].AnimateToNumber(0);
			}
		}
		
	}
}
