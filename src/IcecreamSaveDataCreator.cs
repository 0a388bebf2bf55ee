/*
 * Holds the starting save content set in the inspector: the container, taste and add-on arrays, a
 * starting amount of money and a save data version, all exposed through getters only. The getters
 * hand back the arrays themselves, so callers can still change their elements.
 */
using UnityEngine;

public class IcecreamSaveDataCreator : MonoBehaviour
{
    [SerializeField]
    private IcecreamContainer[] icecreamContainers;

    [SerializeField]
    private OriginalTasteContainer[] originalTasteContainers;

    [SerializeField]
    private AddOnStuffBox[] addOnStuffBoxes;

    [SerializeField]
    private int currentMoney = 0;  

    /// <summary>
    /// Stays 1.0 unless it is changed in the inspector.
    /// </summary>
    [SerializeField]
    private float saveDataVersion = 1.0f;

    /// <summary>
    /// save data version for future extention
    /// </summary>
    public float SaveDataVersion
    {
        get
        {
            return this.saveDataVersion;
        }
    }

    public IcecreamContainer[] IceContainers
    {
        get
        {
            return this.icecreamContainers;
        }
    }

    public OriginalTasteContainer[] OriginalTasteContainers
    {
        get
        {
            return this.originalTasteContainers;
        }
    }

    public AddOnStuffBox[] AddOnStuffBoxes
    {
        get
        {
            return this.addOnStuffBoxes;
        }
    }

    public int CurrentMoney
    {
        get
        {
            return this.currentMoney;
        }
    }
}
