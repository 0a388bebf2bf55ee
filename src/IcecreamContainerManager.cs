/*
 * Loads saved data into each child IcecreamContainer on Start and writes all of their data back on
 * OnDestroy. It also passes Initialize, Stop and new-ice-cream hints on to the containers.
 */
using UnityEngine;

public class IcecreamContainerManager : MonoBehaviour {

    private IcecreamContainer[] containers;

    void Start()
    {
        LoadData();
    }

    void OnDestroy()
    {
        SaveData();
    }

    #region save/load

    private void LoadData()
    {
        containers = GetComponentsInChildren<IcecreamContainer>();
        IcecreamContainerData[] datas = IcecreamSaveDataManager.GetContainerData();

        for (int i = 0; i < containers.Length; i++)
        {
            for (int j = 0; j < datas.Length; j++)
            {
                // Matches by containerId and takes the first match; a container with no saved
                // entry keeps its serialized data.
                if (containers[i].Data.containerId == datas[j].containerId)
                {
                    containers[i].Data = datas[j];
                    break;
                }
            }
        }
    }

    private void SaveData()
    {
        IcecreamContainerData[] datas = new IcecreamContainerData[containers.Length];
        for (int i = 0; i < datas.Length; i++)
        {
            // Every container is saved, so one without a saved entry gains one here.
            datas[i] = containers[i].Data;
        }

        IcecreamSaveDataManager.SetContainerData(datas);
    }

    #endregion

    #region external

    public void Initialize()
    {
        foreach (IcecreamContainer container in containers)
        {
            container.Initialize();
        }
    }

    public void Stop()
    {
        foreach (IcecreamContainer container in containers)
        {
            container.Stop();
        }
    }

    public void TriggerNewIcecreamHint(int id)
    {
        // An id of -1 triggers no hint.
        if (id == -1)
            return;

        // Fetches the containers again, so this works even when called before Start has filled the
        // array.
        containers = GetComponentsInChildren<IcecreamContainer>();
        for (int i = 0; i < containers.Length; i++)
        {
            if (containers[i].Data.containerId == id)
            {
                containers[i].TriggerNewIcecreamHint();
            }
        }
    }
    #endregion
}
