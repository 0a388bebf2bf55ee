/*
 * Keeps a pool of inactive copies of one prefab as children, reachable through the static current.
 * Start creates pooledAmout copies, and GetPooledObject activates and returns the first inactive
 * one. When none is free, it either creates another (willGrow) or reuses the oldest object passed
 * to AddToQueue. Every object handed out is reparented here and reset to the prefab's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ObjectsPoolerScript : MonoBehaviour
{
    public static ObjectsPoolerScript current;

    [SerializeField]
    private GameObject pooledObject;
    [SerializeField]
    private int pooledAmout = 20;
    [SerializeField]
    private bool willGrow;

    private List<GameObject> pooledGameobjects;
    private Queue<GameObject> queuedGameobjects;

    private Vector3 sprinkleOriginalScale;


    void Awake()
    {
        if (current == null)
        {
            current = this;

        }
        else {
            Destroy(gameObject);
        }
        
    }

    void OnDestroy()
    {
        if (current == this)
        {
            current = null;
        }
    }

    // Use this for initialization
    void Start()
    {
        pooledGameobjects = new List<GameObject>();
        queuedGameobjects = new Queue<GameObject>();

        sprinkleOriginalScale = (pooledObject.transform.localScale);
        for (int i = 0; i < pooledAmout; i++)
        {
            GameObject obj = CreatNewGameObject();
            pooledGameobjects.Add(obj);

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private GameObject CreatNewGameObject()
    {
        GameObject obj = (GameObject)Instantiate(pooledObject);
        obj.transform.parent = transform;
        obj.SetActive(false);
        return obj;
    }

    public GameObject GetPooledObject()
    {
        GameObject obj = null;
        for (int i = 0; i < pooledGameobjects.Count; i++)
        {
            // The null check skips entries whose objects were destroyed.
            if (pooledGameobjects[i] != null && !pooledGameobjects[i].activeInHierarchy)
            {
                pooledGameobjects[i].SetActive(true);
                obj = pooledGameobjects[i];
                break;
            }
        }

        if (obj == null)
        {
            if (willGrow)
            {
                GameObject newObj = CreatNewGameObject();
                pooledGameobjects.Add(newObj);
                obj = newObj;
            }
            else
            {
                // Objects come out in AddToQueue order; Queue.Dequeue throws when the queue is
                // empty.
                obj = queuedGameobjects.Dequeue();
                
            }
        }
        obj.transform.parent = transform;
        // Restores the scale saved from the prefab, undoing any scaling done while the object was
        // in use.
        obj.transform.localScale = sprinkleOriginalScale;
        return obj;
    }

    public void AddToQueue(GameObject gameObject)
    {
        queuedGameobjects.Enqueue(gameObject);
    }
}
