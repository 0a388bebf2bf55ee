/*
 * Keeps one spawned animal in static state and decides which animal comes next. Initialize takes a
 * prefab path from the kept animal data or, when there is none, from a random type. It spawns the
 * animal at the waypoint helper's start pose, then replaces the data with the spawned animal's
 * type and cloth. DestroyAnimalInstance clears that data and remembers the type, so the next
 * random pick skips it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Icecream animal manager.
/// </summary>
public class IcecreamAnimalManager
{
    private static IcecreamAnimal animalInstance;

    private static AnimalData  animalData;

    public static AnimalLeanPosition leanPosition = AnimalLeanPosition.Normal;

    private static AnimalType  previousAnimalType = AnimalType.None;

    public static IcecreamAnimal AnimalInstance
    {
        get
        {
            return animalInstance;
        }
    }

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    public static void Initialize()
    {

        InstantiateAnimal();

        animalInstance.SetTargetLeanPosition(leanPosition);

        CustomLoader.OnStartLoadSequence += DisableEyeFollow;
    }

    private static void DisableEyeFollow(CustomLoader loader)
    {
        // Because the handler removes itself first, it runs only for the first load sequence after
        // each Initialize.
        CustomLoader.OnStartLoadSequence -= DisableEyeFollow;

        if(animalInstance != null)
        {
            animalInstance.DisableEyeFollow();
        }
    }


    /// <summary>
    /// Instantiates the animal.
    /// </summary>
    private static void InstantiateAnimal()
    {
        string path = GetAnimalPrefabPath();
        GameObject prefab = Resources.Load(path) as GameObject;
        GameObject instance = 
            UnityEngine.Object.Instantiate
                (prefab,
                 AnimalWayPointHelper.GetAnimalInitPosition().position, 
                 AnimalWayPointHelper.GetAnimalInitPosition().rotation)
                    as GameObject;

        animalInstance = instance.GetComponent<IcecreamAnimal>();

        // This gets null on a random spawn; the next line then keeps the spawned type and cloth
        // for the next spawn.
        animalInstance.Initialize(animalData);

        animalData = new AnimalData(animalInstance.Type, animalInstance.ClothData);
    }

    private static string GetAnimalPrefabPath()
    {
        string path = "prefab/animal/";

        AnimalType animalType;

        if (animalData == null)
        {
            animalType = GetRandomAnimalType();
        }
        else
        {
            animalType = animalData.type;
        }
        // This runs before InstantiateAnimal reads GetAnimalInitPosition, so the start pose can
        // depend on the chosen type.
        AnimalWayPointHelper.SetPosition(animalType);
        // Appends the enum name, so Giraffe gives "prefab/animal/Giraffe".
        path += animalType;

        return path;
    }

    private static AnimalType GetRandomAnimalType()
    {
        AnimalType[] allTypes = (AnimalType[])Enum.GetValues(typeof(AnimalType));

        List<AnimalType> candidates = new List<AnimalType>(allTypes);

        // Remove drops only the first match and ignores values that are absent. At least one type
        // besides None, the last destroyed type, Giraffe and the background animal must remain, or
        // the index below has nothing to pick.
        candidates.Remove(AnimalType.None);
        candidates.Remove(previousAnimalType);

        candidates.Remove(AnimalType.Giraffe);
        candidates.Remove(BackGroundObjectGenerator.BackGroundAnimalType);

        return candidates[UnityEngine.Random.Range(0, candidates.Count)];
    }

    /// <summary>
    /// Destroies the animal instance.
    /// </summary>
    public static void DestroyAnimalInstance()
    {
        if (animalInstance != null)
        {
            previousAnimalType = animalInstance.Type;
            animalData = null;
            leanPosition = AnimalLeanPosition.Normal;
            UnityEngine.Object.DestroyImmediate(animalInstance.gameObject);
            Resources.UnloadUnusedAssets();
        }
    }

}
