/*
 * Holds one scene-wide instance that exposes the ice-cream camera and the local positions of two
 * marker transforms for on-screen and off-screen placement. A second instance destroys its own
 * object in Awake, and Instance is cleared only when the registered one is destroyed.
 */
using UnityEngine;

public class IcecreamHelper : MonoBehaviour {

    // properties

    public static IcecreamHelper Instance { get; private set; }

    public Camera IcecreamCamera
    {
        get
        {
            return icecreamCamera;
        }
    }

    public Vector3 IcecreamInScreenPosition
    {
        get
        {
            return icecreamInScreenPosition.localPosition;
        }
    }

    public Vector3 IcecreamOffScreenPosition
    {
        get
        {
            return icecreamOffScreenPosition.localPosition;
        }
    }

    [SerializeField]
    private Transform icecreamInScreenPosition;
    [SerializeField]
    private Transform icecreamOffScreenPosition;
    [SerializeField]
    private Camera icecreamCamera;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
