/*
 * Exposes inspector-chosen test animal types through static properties backed by the last awakened
 * instance, which Awake sets and OnDestroy clears.
 */
using UnityEngine;

public class TestAnimalHelper : MonoBehaviour {
    
    private static TestAnimalHelper instance;

    [SerializeField]
    private AnimalType testType;
    public static AnimalType TestType
    {
        get
        {
            AnimalType type = AnimalType.None;
            // Giraffe is refused: it logs an error and yields None, while any other value, None
            // included, passes through unchanged.
            if(instance.testType == AnimalType.Giraffe){
                Debug.LogError("TestAnimalHelper: Giraffe is removed from game!");
            }else{
                type = instance.testType;
            }
            return type;
        }
    }

    [SerializeField]
    private AnimalType backGroundTestType;
    public static AnimalType BackGroundTestType {
        get{
            AnimalType type = AnimalType.None;
            // Same Giraffe rule as TestType, applied to the background test type.
            if(instance.backGroundTestType == AnimalType.Giraffe){
                Debug.LogError("TestAnimalHelper: Giraffe is removed from game!");
            }else{
                type = instance.backGroundTestType;
            }
            return type;
        }
    }
    // Use this for initialization
    void Awake () {
        instance = this;
	}
	
	void OnDestroy () {
        instance = null;
    }
}
