///角色資料
public class AnimalData {
	public AnimalType type;
	public AnimalClothData clothData;

	/// <summary>
	/// Stores both arguments as given, with no checks.
	/// </summary>
	public AnimalData(AnimalType type, AnimalClothData data) {
        this.type = type;
        clothData = data;
    }
}
