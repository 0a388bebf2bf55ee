/*
 * Enumerations naming the game's scenes, animals, lean positions, coin denominations, ice cream
 * ball kinds and sound effects.
 */
using UnityEngine;

public enum SceneType {
	None, MakeIcecreamScene, EatIcecreamScene, IcecreamScene, Icecream3DScene, KitchenScene, PurchaseScene, IntroScene, ShowNewTasteScene, CashRegisterScene, BakeTextureScene
}

/// <summary>
/// None comes last here, so an unset AnimalType defaults to Giraffe.
/// </summary>
public enum AnimalType {
	Giraffe, Pig, Hippo, Bear, Cow, None
}

public enum AnimalLeanPosition{
	Left, Normal, Right
}

public enum CashType{
	TenCoin, FiveCoin, TwoCoin, OneCoin
}

public enum IcecreamBallType {
	A, B, C, D, None
}

public enum SoundEffectType{
	Ball, Syrup, Sprinkle, Decoration
}
