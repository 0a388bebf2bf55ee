/*
 * Runs one ice-cream container: each touch while it holds balls takes one ball, spawns an
 * IcecreamBall at the touch point, and then checks every frame until the finger leaves the
 * container's touch collider or lifts, which finishes the ball. Setting Data refreshes the info
 * panel, the animation and the baked texture. Initialize must be called before touches spawn
 * balls, and Stop unsubscribes again. A quick tap on an empty container opens the kitchen for it.
 * While the camera rests at this container's sightId and the container is empty, a hint animation
 * repeats.
 */
using UnityEngine;
using System.Collections.Generic;

public class IcecreamContainer : MonoBehaviour {

    [SerializeField]
    private float hintDelay;

    #region save

    [SerializeField]
    private int sightId = 0;
    [SerializeField]
    private IcecreamContainerData data;
    /// <summary>
    /// The setter calls RefreshContainer at once, which uses inputDetector, so it needs Awake to
    /// have run first.
    /// </summary>
    public IcecreamContainerData Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
            RefreshContainer();
        }
    }

    #endregion

    #region refs

    [SerializeField]
    private List<Collider> dragColliders;
    [SerializeField]
    private IcecreamBall ballPrefab;
    [SerializeField]
    private Transform ballReleasePlane;
    [SerializeField]
    private string soundEffectName;

    [SerializeField]
    private Animation containerAnimation;

    #endregion

    private UnityInputDetectorBehaviour inputDetector;

    private IcecreamBall growingBall;

    private bool checkInput = false;

    private IcecreamContainerInfoPanel infoPanel;
    private IcecreamAnimationHelper animationHelper;

    private Texture2D icecreamTexture;

    void Awake()
    {
        inputDetector = GetComponentInChildren<UnityInputDetectorBehaviour>();
        inputDetector.OnTouchAndRelease += HandleOnTouchAndRelease;
    }

    void Start()
    {
        CameraDrag.Instance.OnCameraReachSight += HandleOnCameraReachSight;
    }

    void OnDestroy()
    {
        inputDetector.OnTouchAndRelease -= HandleOnTouchAndRelease;
    }

    void HandleOnCameraReachSight(int sightId)
    {
        // The hint is armed only when the camera reaches this container while it is empty; any
        // other sight, or a filled container, cancels a pending or repeating hint.
        if (this.sightId == sightId && data.ballCount == 0)
        {
            // Without this guard, repeated sight events would stack several hint timers.
            if (!IsInvoking("ShowHint"))
            {
                Invoke("ShowHint", hintDelay);
            }
        }
        else
        {
            CancelInvoke("ShowHint");
        }
    }

    private void ShowHint()
    {
        containerAnimation.Play();
        // Re-schedules itself, so the hint repeats every 10 seconds until HandleOnCameraReachSight
        // cancels it.
        Invoke("ShowHint", 10);
    }

    void Update()
    {
        if (checkInput)
        {
            CheckInput();
        }
    }

    public void Initialize()
    {
        inputDetector.OnTouch += OnTouch;
    }

    public void TriggerNewIcecreamHint()
    {
        // After 1 second, ShowNewIcecreamHint shows the panel hint only if balls still remain at
        // that time.
        Invoke("ShowNewIcecreamHint", 1);
    }

    private void ShowNewIcecreamHint()
    {
        if (data.ballCount > 0)
        {
            infoPanel.ShowHint();
        }
    }

    #region util

    private void RefreshContainer()
    {
        infoPanel = GetComponentInChildren<IcecreamContainerInfoPanel>();
        animationHelper = GetComponentInChildren<IcecreamAnimationHelper>();

        if (data.ballCount > 0)
        {
            // The CameraDragBlock stays set while balls remain; ContainerEmpty clears it through
            // DisableBlock.
            inputDetector.GetComponent<CameraDragBlock>().block = true;
            animationHelper.SetTaste(data);

            // Loaded once per refresh by containerId, and every ball spawned afterwards reuses
            // this texture reference.
            icecreamTexture = IcecreamTextureHelper.LoadBakedIcecreamTexture(IcecreamTextureHelper.GetBakedIcecreamTextureNameByContainerId(data.containerId));
        }
        else
        {
            ContainerEmpty();
        }

        // Runs in both branches, so the animation and the panel always match ballCount, including
        // 0.
        animationHelper.SetAmount(data.ballCount);
        infoPanel.ShowAmount(data.ballCount);
    }

    #endregion

    #region external control

    public void Stop()
    {
        checkInput = false;

        inputDetector.OnTouch -= OnTouch;
    }

    #endregion

    #region touch

    private void OnTouch(UnityInputDetectorTouch touch)
    {
        if (data.ballCount > 0)
        {
            // The decrement comes before the spawn, so the last ball runs ContainerEmpty first and
            // is still created with the icecreamTexture field loaded earlier.
            data.ballCount--;
            infoPanel.ShowAmount(data.ballCount);
            if (data.ballCount == 0)
            {
                ContainerEmpty();
            }

            CreateIcecreamBall(touch.worldPosition, touch.fingerId);

            animationHelper.SetAmount(data.ballCount);

            // Turns on the per-frame CheckInput in Update until the ball is finished.
            checkInput = true;
        }
        else
        {
            // An empty container opens a short tap window that HandleOnTouchAndRelease checks.
            TriggerClickChecker();
        }
    }

    private void ContainerEmpty()
    {
        IcecreamTextureHelper.ClearBakedIcecreanTexture(IcecreamTextureHelper.GetBakedIcecreamTextureNameByContainerId(data.containerId));
        // The drag block is cleared 0.01 s later through DisableBlock, not within this call.
        Invoke("DisableBlock", 0.01f);
    }

    private void DisableBlock()
    {
        inputDetector.GetComponent<CameraDragBlock>().block = false;
    }

    /// <summary>
    /// TriggerClickChecker sets clickTrigger, and DisableCountDown clears it 0.2 s later; only a
    /// release inside that window can count as a tap.
    /// </summary>
    bool clickTrigger = false;
    Vector2 startViewPosition = Vector2.zero;

    void HandleOnTouchAndRelease (UnityInputDetectorTouch touch)
    {
        if (clickTrigger)
        {
            Vector2 touchPosition = Camera.main.ScreenToViewportPoint(InputChecker.GetTouchPosition());
            // Distance is in viewport units, e.g. start (0.50, 0.50) and release (0.53, 0.52) give
            // about 0.036, which is under 0.05 and counts as a tap.
            if (Vector2.Distance(touchPosition, startViewPosition) < 0.05f)
            {
                CancelInvoke("DisableCountDown");
                GoToKitchen();
            }
        }
    }

    private void TriggerClickChecker()
    {
        clickTrigger = true;
        startViewPosition = Camera.main.ScreenToViewportPoint(InputChecker.GetTouchPosition());
        Invoke("DisableCountDown", 0.2f);
    }

    private void DisableCountDown()
    {
        clickTrigger = false;
    }

    private void GoToKitchen()
    {
        // Stores the chosen container id before switching scenes; if no MakeIcecreamScene is
        // found, only this id is stored.
        IcecreamSaveDataManager.chosenContainerId = data.containerId;

        MakeIcecreamScene scene = SceneStepManager.GetSceneByType(SceneType.MakeIcecreamScene) as MakeIcecreamScene;
        if (scene != null)
        {
            scene.GoToKitchen();
        }
    }

    private void CreateIcecreamBall(Vector3 position, int fingerId)
    {
        SoundManager.PlayOneShot("pickball", "shop", 0.5f, 0, 1);

        growingBall = Instantiate(ballPrefab, position, Quaternion.identity) as IcecreamBall;
        // Integer Random.Range excludes its upper bound, so this passes a value from 1 to 4.
        growingBall.Initialize(data, icecreamTexture, dragColliders, ballReleasePlane, fingerId, soundEffectName, Random.Range(1, 5));

        // Chooses one of the container's tastes at random for the sky color; the exclusive upper
        // bound keeps the index inside tasteTypes.
        Color c = IcecreamTextureHelper.GetTasteColor(data.tasteTypes[Random.Range(0, data.tasteTypes.Length)]);

        IcecreamSkyController.Instance.SetSkyColor(c);
    }

    private void IcecreamBallMade()
    {
        checkInput = false;
        // Clearing the reference keeps later frames from finishing the same ball twice.
        growingBall.OnIcecreamBallMade();
        growingBall = null;

    }

    private void CheckInput()
    {
        bool touchEnded = true;

        // The touch counts as held only while a ray from it hits this container's own input
        // collider on the touchpanel layer within 20 units.
        Vector3 position = InputChecker.GetTouchPosition();
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;

        int touchPanelLayer = LayerMask.NameToLayer("touchpanel");

        if (Physics.Raycast(ray, out hit, 20, 1 << touchPanelLayer))
        {
            if (hit.collider == inputDetector.collider)
            {
                touchEnded = false;
            }
        }

        if (InputChecker.GetTouchUp())
        {
            // Lifting the finger ends the touch even when the ray still hits.
            touchEnded = true;
        }

        if (touchEnded)
        {
            if (growingBall != null)
            {
                IcecreamBallMade();
            }
        }
    }

    #endregion
}
