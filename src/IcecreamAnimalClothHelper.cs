using UnityEngine;

/// <summary>
/// animal cloth data.
/// </summary>
[System.Serializable]
public class AnimalClothData
{
    public int clothId;
    public int hatId;
}

/// <summary>
/// IcecreamAnimalClothHelper.
/// </summary>
public class IcecreamAnimalClothHelper : MonoBehaviour
{

    /// <summary>
    /// Randomlies the choose cloth.
    /// </summary>
    public AnimalClothData RandomlyChooseCloth()
    {
        // The returned data keeps whatever RefreshCloth sets, so both ids stay at zero while
        // RefreshCloth leaves them untouched.
        AnimalClothData data = new AnimalClothData();

        RefreshCloth(data);

        return data;
    }

    /// <summary>
    /// Refreshs the cloth.
    /// </summary>
    /// <param name="data">Cloth data.</param>
    public void RefreshCloth(AnimalClothData data)
    {

    }
}
