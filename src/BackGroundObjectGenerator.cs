/*
 * Spawns one background object at a time from Resources and sends it between this transform and
 * the destination, in a direction chosen at random. After a first delay of 5 to 14 whole seconds,
 * each loop does the same steps. It builds a prefab name, either from a random animal type or from
 * a random entry of prefabNames. It creates the object and then waits for its travel time plus 1
 * to 3 seconds before spawning the next one. In animal mode the chosen type is kept in a static
 * field that all generators share, and it is cleared through the object's destroy event when the
 * walk ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 生出和地板垂直的物件
/// </summary>
public class BackGroundObjectGenerator : MonoBehaviour {

    [SerializeField]
    private bool isAnimal;

    [SerializeField]
    private Transform destination;

    [SerializeField]
    private string[] prefabNames;

    /// <summary>
    /// Static, so every generator shares it: it is set when an animal is picked and reset to None
    /// when that animal's walk finishes.
    /// </summary>
    private static AnimalType backGroundAnimalType = AnimalType.None;
    public static AnimalType BackGroundAnimalType
    {
        get
        {
            return backGroundAnimalType;
        }
    }

    /// <summary>
    /// The animal that walked last; the next pick leaves it out, so the same animal doesn't appear
    /// twice in a row.
    /// </summary>
    AnimalType previousAnimatype = AnimalType.None;

	void Start () 
    {
        StartCoroutine(GeneratorNewObject());
	}

    IEnumerator GeneratorNewObject()
    {
        //確保每個animal生成的時間大致錯開 但仍保有隨機性
        yield return new WaitForSeconds(Random.Range(5, 15));

        while (true)
        {
            string path = "prefab/backgroundobject/" + GetObjectName();
            Object prefab = Resources.Load(path);

            Vector3 startPosition;
            Vector3 endPosition;
            Vector3 eularAngle;

            // Even odds: walk from here to the destination facing +90 on y, or walk the other way
            // facing -90, each with a small opposite z tilt.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                startPosition = transform.position;
                endPosition = destination.position;
                eularAngle = new Vector3(0, 90, -5);
            }
            else
            {
                startPosition = destination.position;
                endPosition = transform.position;
                eularAngle = new Vector3(0, -90, 5);
            }

            GameObject go = Instantiate(prefab, startPosition, transform.rotation) as GameObject;
            BackGroundObject newObjcet = go.GetComponent<BackGroundObject>();
            // Travel time is distance divided by speed, for example 20 units at speed 4 gives 5
            // seconds. The wait below uses it as its base, so a new object appears only after the
            // previous one arrives.
            float waitTime = Vector3.Distance(startPosition, endPosition) / newObjcet.Speed;

            newObjcet.Initialize(endPosition, waitTime,eularAngle);
            if (isAnimal)
            {
                newObjcet.OnBackGroundAnimalDestroy += HandleOnBackGroundAnimalDestroy;
            }

            yield return new WaitForSeconds(waitTime + Random.Range(1f, 3f));
        }
    }

    void HandleOnBackGroundAnimalDestroy()
    {
        previousAnimatype = backGroundAnimalType;
        backGroundAnimalType = AnimalType.None;
    }

    string GetObjectName()
    {
        string name;
        if (isAnimal)
        {
            // The prefab name is BackGround followed by the enum name, so each animal type that
            // can be picked needs a matching prefab under prefab/backgroundobject.
            name = "BackGround" + GetRandomAnimalType().ToString();

        }
        else
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Length-1 can come out.
            name = prefabNames[Random.Range(0, prefabNames.Length)];
        }
        return name;
    }

    /// <summary>
    /// 根據當前主角的種類來決定所出現的動物除頭來不得和前一隻動物一樣
    /// </summary>
    AnimalType GetRandomAnimalType()
    {
        AnimalType[] allTypes = (AnimalType[])System.Enum.GetValues(typeof(AnimalType));

        // List.Remove deletes only the first match and ignores values that are not present. When
        // previousAnimatype is still None, or equals another excluded type, nothing extra is
        // removed.
        List<AnimalType> types = new List<AnimalType>(allTypes);
        types.Remove(AnimalType.None);
        types.Remove(IcecreamAnimalManager.AnimalInstance.Type);
        types.Remove(previousAnimatype);
        types.Remove(AnimalType.Giraffe);
        backGroundAnimalType = types[Random.Range(0, types.Count)];
        return backGroundAnimalType;
    }
}
