/*
 * Offers one draggable decoration at a time and replaces it when the player starts dragging it,
 * cycling through decorationAmount variants. It also plays its shake animation after shakeDelay
 * when CameraDrag reaches its sightId.
 */
using UnityEngine;

public class DecorationBox : MonoBehaviour {

    enum BoxType
    {
        Candy,
        Chocolate,
        Fruit,
        Flag
    }

    [SerializeField]
    private float shakeDelay;
    [SerializeField]
    private int sightId;

    [SerializeField]
    private BoxType type;
    [SerializeField]
    private int decorationAmount;
    [SerializeField]
    private IcecreamDecoration decorationPrefab;
    [SerializeField]
    private Transform decorationTran;

    [SerializeField]
    private Collider dragPlane;

    [SerializeField]
    private string soundEffectName;

    [SerializeField]
    private Transform decorationParent;

    private int currentId;

    // Use this for initialization
    void Start()
    {
        // Random starting variant from 1 to decorationAmount; integer Random.Range excludes its
        // max, hence the +1.
        currentId = Random.Range(1, decorationAmount + 1);
        CreateNewDecoration();
        CameraDrag.Instance.OnCameraReachSight += HandleOnCameraReachSight;
    }

    void HandleOnCameraReachSight(int id)
    {
        if (sightId == id)
        {
            Invoke("Shake", shakeDelay);
        }
    }

    void Shake()
    {
        GetComponentInChildren<Animation>().Play();
    }

    void CreateNewDecoration()
    {
        GameObject decoration = Instantiate(decorationPrefab.gameObject, decorationTran.position, decorationTran.rotation) as GameObject;
        decoration.transform.parent = decorationParent;
        string id = currentId.ToString();
        // The variant name is the type lowercased plus the id, so Fruit with id 3 gives "fruit3".
        decoration.GetComponent<IcecreamDecoration>().Initialize(dragPlane, type.ToString().ToLower() + id, soundEffectName);
        decoration.GetComponent<Drag>().OnDragStart += DecorationDragStart;

        currentId++;
           
        // Wraps after the last variant: with 4 variants, id 4 becomes 5 and then 1.
        if (currentId > decorationAmount)
        {
            currentId = 1;
        }
    }

    void DecorationDragStart(Drag drag)
    {
        CreateNewDecoration();

        // Unsubscribed so that dragging the same decoration again spawns no more.
        drag.OnDragStart -= DecorationDragStart;
    }


}
