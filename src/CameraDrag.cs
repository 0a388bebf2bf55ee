/*
 * Lets the player swipe the camera rig sideways between MakeIcecreamSight positions, then snaps it
 * to a sight in the swipe's direction on release. CameraDragChecker raises OnTouch to start a
 * drag, and Update then follows the finger on a plane at dragPlane's depth. LateUpdate clamps the
 * rig between the two limit transforms, and the global release handler picks a sight and tweens
 * there. Reaching a sight by tween raises OnCameraReachSight with its index. Dragging works only
 * between EnableCameraDrag and DisableCameraDrag, and the main camera follows only while it is
 * parented here.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    private static CameraDrag instance = null;

    public static CameraDrag Instance
    {
        get
        {
            return instance;
        }
    }

    [SerializeField]
    private int sightToStart = 1;
    [SerializeField]
    private Transform dragPlane;
    [SerializeField]
    private Transform liftLimit;
    [SerializeField]
    private Transform rightLimit;
    [SerializeField]
    private MakeIcecreamSight[] sights;
    [SerializeField]
    private CameraDragChecker cameraMoveDetector;
    [SerializeField]
    private Transform pageHelperChecker;

    [SerializeField]
    private Camera syrupCamera;

    private Vector3 hitPosition;
    private Vector3 cameraPosition;
    private Vector3 currentPosition;
    private float planeDistance;
    private float viewWidth;

    private bool enabled = false;

    /// <summary>
    /// World-space x offset of the current drag from its start; positive means the rig moved right.
    /// It is reset to 0 after each release.
    /// </summary>
    private float MoveDistance;

    private bool onTouch = false;

    private Vector3 leftLimitPosition;
    private Vector3 rightLimitPosition;

    public int currentSightNum
    {
        get;
        private set;
    }

    public delegate void CameraDragHandler(int sightId);
    public event CameraDragHandler OnCameraReachSight;

    #region MonoBehaviour callbacks
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            GameObject.Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }

        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere -= OnTouchReleaseAnywhere;
    }

    void Start()
    {
        // Depth from the rig to the drag plane, used as the z of ScreenToWorldPoint so finger
        // movement is measured on that plane.
        planeDistance = dragPlane.position.z - transform.position.z;
        viewWidth = Camera.main.ScreenToWorldPoint(
            new Vector3(Screen.width, 0, planeDistance)).x - Camera.main.ScreenToWorldPoint(new Vector3(0, 0, planeDistance)).x;

        cameraMoveDetector.OnTouch += OnTouch;

        UnityInputDetectorBehaviour.OnTouchReleaseAnywhere += OnTouchReleaseAnywhere;

        leftLimitPosition = liftLimit.position;
        rightLimitPosition = rightLimit.position;

        // The page indicator spans the x range from the first to the last sight, so sights must be
        // ordered by x and at least one must be set.
        InGameUI.GetPageHelper().Initialize(PaginaterType.Shop, sights.Length, sights[0].transform.position.x, sights[sights.Length - 1].transform.position.x);
    }

    public void Initialize()
    {
        MoveCameraDirectly(0);
    }
    
    void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
    {
        if (enabled && onTouch)
        {
            onTouch = false;

            // The drag must exceed 0.156 world units (0.78 / 5) to change sight. A 0.1 drag
            // returns to the current sight, while 0.3 moves one sight; a release never skips more
            // than one.
            if (Mathf.Abs(MoveDistance) * 5 > 0.78f)
            {
                // A positive offset means the finger moved left, so the next sight is chosen; the
                // index stays within 0..sights.Length-1.
                if (MoveDistance > 0)
                {
                    if (currentSightNum < sights.Length - 1)
                    {
                        currentSightNum++;
                    }
                }
                else
                {
                    if (currentSightNum > 0)
                    {
                        currentSightNum--;
                    }
                }
            }

            MoveCamera(currentSightNum);
            MoveDistance = 0;
        }
    }

    void OnTouchRelease(UnityInputDetectorTouch touch)
    {
        
    }

    void OnTouch()
    {
        if (enabled)
        {
            // Stops a running snap tween so it doesn't fight the finger.
            iTween.Stop(gameObject);
            onTouch = true;
            hitPosition = InputChecker.GetTouchPosition();
            cameraPosition = transform.position;
        }
    }

    void Update()
    {

        if (enabled && onTouch)
        {
            currentPosition = InputChecker.GetTouchPosition();


            Vector3 distance = (
                Camera.main.ScreenToWorldPoint(new Vector3(currentPosition.x, currentPosition.y, planeDistance)) -
                Camera.main.ScreenToWorldPoint(new Vector3(hitPosition.x, hitPosition.y, planeDistance)));

            // Inverted so the scene follows the finger, and kept to x so the rig only slides
            // sideways; a finger moving 0.5 units right moves the rig 0.5 left.
            distance *= -1;
            distance.y = distance.z = 0;

            MoveDistance = distance.x;

            // The offset is applied to the position saved at touch start, not accumulated frame by
            // frame.
            Vector3 movePosition = cameraPosition + distance;

            transform.position = movePosition;
        }

        InGameUI.GetPageHelper().SetPointPosition(pageHelperChecker.position.x);
    }

    void LateUpdate()
    {
        // Runs after Update, so a drag can't leave the rig past a limit. When it clamps, the whole
        // position, including y and z, becomes the limit transform's.
        LimitCamera();
    }
    #endregion

    #region private methods

    void LimitCamera()
    {
        if (transform.position.x < leftLimitPosition.x)
        {
            transform.position = leftLimitPosition;
        }

        if (transform.position.x > rightLimitPosition.x)
        {
            transform.position = rightLimitPosition;
        }
    }

    void MoveCamera(int sightNum)
    {
        Vector3 position = transform.position;
        position.x = sights[sightNum].transform.position.x;

        // iTween calls OnMoveCameraFinish by name with sightNum once the 0.15 s linear move ends.
        iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 0.15f, "easetype",
            iTween.EaseType.linear, "oncomplete", "OnMoveCameraFinish", "oncompleteparams", sightNum));

    }

    /// <summary>
    /// Jumps at once, with y and z set to zero, and raises no OnCameraReachSight.
    /// </summary>
    public void MoveCameraDirectly(int sightNum)
    {
        currentSightNum = sightNum;

        Vector3 position = Vector3.zero;
        position.x = sights[sightNum].transform.position.x;

        transform.position = position;
    }

    void OnMoveCameraFinish(object param)
    {
        int sightNum = System.Convert.ToInt32(param);

        if (OnCameraReachSight != null)
        {
            OnCameraReachSight(sightNum);
        }
    }
    #endregion

    #region public methods

    public void EnableCameraDrag()
    {
        // Parenting the main camera makes it follow the rig; DisableCameraDrag unparents it and
        // leaves it where it is.
        Camera.main.transform.parent = transform;
        enabled = true;
        cameraMoveDetector.collider.enabled = true;
        syrupCamera.enabled = true;
    }

    public void DisableCameraDrag()
    {
        Camera.main.transform.parent = null;
        enabled = false;
        cameraMoveDetector.collider.enabled = false;
    }

    public void DisableSyrupCamera()
    {
        syrupCamera.enabled = false;
    }


    #endregion 

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // On resume, a drag cut off by the pause is finished as a release so the rig snaps to
            // a sight; the touch argument is never read.
            OnTouchReleaseAnywhere(null);
        }
    }
}
