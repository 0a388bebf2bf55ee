using UnityEngine;

public class IcecreamAnimal : MonoBehaviour
{
	public IcecreamAnimalPointHelper PointHelper { get { return null; } }
	public AnimalType Type { get { return default(AnimalType); } }
	public AnimalClothData ClothData { get { return null; } }

	public void Initialize(AnimalData data) { }
	public void SetTargetLeanPosition(AnimalLeanPosition position) { }
	public void DisableEyeFollow() { }
	public void ReadyToEatIcecream() { }
	public void FinishEatingIcecream() { }
	public void WalkToShop() { }
	public void MoveToPurchaseWindow() { }
	public void TryMoveToNearPruchaseWindowPosition() { }
	public void Leave() { }
}
