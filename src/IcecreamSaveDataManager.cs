/*
 * Static access point to a single SaveData object. It is loaded from SaveDataReader the first time
 * it is needed and written back by Save. The settings flags, the three item arrays and the money
 * all read and write the copy in memory through the Data property, so changes last only when Save
 * is called. The static ids and the price keep selection state between scenes outside the save
 * data. The max counts are fixed limits exposed through getters only.
 */
using UnityEngine;

public class IcecreamSaveDataManager
{
    /// <summary>
    /// 在Game Scene時的用意是記住所選用的container
    /// 在Selector Scene時的用意則是記住最後一次選擇的UI table id
    /// 在Selector Scene時 使用-1 則代表一個新的警覺
    /// </summary>
    public static int chosenContainerId = -1;

    /// <summary>
    /// 記住最後一次選擇的page Id
    /// </summary>
    public static int currentPageId = -1;

    /// <summary>
    /// Null until the first Data access or an explicit Load; nothing here sets it back to null.
    /// </summary>
    private static SaveData data;

    private static int maxContainerBallCount = 11;

    public static int MaxContainerBallCount
    {
        get
        {
            return IcecreamSaveDataManager.maxContainerBallCount;
        }
    }

    private static int maxOriginalTasteAmount = 10;

    public static int MaxOriginalTasteAmount
    {
        get
        {
            return IcecreamSaveDataManager.maxOriginalTasteAmount;
        }
    }

    private static int maxAddOnStuffAmount = 10;

    public static int MaxAddOnStuffAmount
    {
        get
        {
            return IcecreamSaveDataManager.maxAddOnStuffAmount;
        }
    }

    /// <summary>
    /// Not a field of SaveData, so Save never writes it.
    /// </summary>
    public static int currentIcecreamPrice;

    /// <summary>
    /// 在Application第一個Scene時就會自己載入了 實際上並不是存在死data的Scene中
    /// 因此必須去確認是否有data 沒有的話再load
    /// </summary>

    static SaveData Data
    {
        get
        {
            // Because loading waits until first use, any getter or setter below can trigger a
            // SaveDataReader read.
            if (data == null)
            {
                Load();
            }
            return data;
        }
    }

    public static bool SoundEnabled
    {
        get
        {
            return Data.soundEnabled;
        }
        set
        {
            Data.soundEnabled = value;
        }
    }

    public static bool MusicEnabled
    {
        get
        {
            return Data.musicEnabled;
        }
        set
        {
            Data.musicEnabled = value;
        }
    }

    public static bool PromotionEnabled
    {
        get
        {
            return Data.promotionEnabled;
        }
        set
        {
            Data.promotionEnabled = value;
        }
    }

    /// <summary>
    /// 只存所有的ainer建構出的數值
    /// 未來當然可以再擴增其他type來存更多資訊，像是屬性...etc
    /// originalData
    /// </summary>
    public static void Save()
    {
        // Reading Data first loads data if it is still null, before the field is passed to Write.
        Data.originalData = false;
        var manager = new SaveDataReader();
        manager.Write(data);
    }

    public static void Load()
    {
        var manager = new SaveDataReader();
        // Replaces whatever is in memory, so changes made since the last Save are lost.
        data = manager.Read();
    }

    public static void SetContainerData(IcecreamContainerData[] datas)
    {
        // Stores the caller's array itself, so later changes to that array also reach the saved
        // data.
        Data.containerDatas = datas;
    }

    public static IcecreamContainerData[] GetContainerData()
    {
        return Data.containerDatas;
    }

    public static void SetOriginalTasteData(OriginalTasteData[] datas)
    {
        Data.tasteDatas = datas;
    }

    public static OriginalTasteData[] GetOriginalTasteData()
    {
        return Data.tasteDatas;
    }

    public static void SetAddOnStuffData(AddOnStuffData[] datas)
    {
        Data.addOnStuffDatas = datas;
    }

    public static AddOnStuffData[] GetAddOnStuffData()
    {
        return Data.addOnStuffDatas;
    }

    public static void AddMoney(int m)
    {
        // No bounds are checked, and a negative m subtracts money.
        Data.money += m;
    }

    public static int GetMoney()
    {
        return Data.money;
    }

    public static void SetDataForOneIcecreamContainer(IcecreamContainerData newData)
    {
        // Replaces only the first entry with the same containerId; if none matches, newData is not
        // stored.
        for (int i = 0; i < Data.containerDatas.Length; i++)
        {
            if (Data.containerDatas[i].containerId == newData.containerId)
            {
                Data.containerDatas[i] = newData;
                break;
            }
        }
    }
}
