/*
 * Drives one scoop from its spawn under a finger until it sticks, falls off or is eaten.
 * Initialize grows the scoop and starts a drag. When the drag ends, the ball is raycast onto
 * another scoop or the release plane, moved between main-camera and ice-cream-camera space as
 * needed, and released with physics on. A bounce from the physics helper freezes it onto the ice
 * cream and strips its drag components, and a destroy event from its 2D collider drops it. A
 * static list filled by every instance lets scene code remove moving balls or destroy them all.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IcecreamBall : MonoBehaviour
{
    [SerializeField]
    private Collider blockCollider;

    [SerializeField]
    private Collider2D syrupCollider;

    [SerializeField]
    private LayerMask mask;

    [SerializeField]
    private Renderer ballRenderer;

    [SerializeField]
    private float startSize = 0.8f;

    [SerializeField]
    private float maxSize = 1.5f;

    [SerializeField]
    private float growTime = 1f;

    /// <summary>
    /// Passed to Icecream.Instance.SetIcecreamBall when the ball freezes; Initialize defaults it to
    /// 1.
    /// </summary>
    private int price;

    private Drag drag;

    private float releaseZ;

    /// <summary>
    /// True while the ball is placed in main-camera world space. It becomes false after the ball
    /// lands on another scoop or on the release panel, which leaves it in ice-cream-camera space,
    /// so Drag must map it back before dragging.
    /// </summary>
    private bool inMainCamera = true;

    /// <summary>
    /// Finger that drags the ball; set by Initialize and replaced by the touching finger when a
    /// moving ball is grabbed again.
    /// </summary>
    private int fingerId;

    private string soundEffectName;

    [SerializeField]
    private Transform eyeFollowObject;
    public Transform EyeFollowObject { get { return eyeFollowObject; } }

    /// <summary>
    /// Set by OnTouch and consumed in LateUpdate, so a re-grab starts dragging at the end of the
    /// frame.
    /// </summary>
    private bool startDrag;

    /// <summary>
    /// None while held, Moving after release, Freeze once stuck, EnableEat after EnableEat is
    /// called; Drag only acts in None or Moving.
    /// </summary>
    private BallState state = BallState.None;

    enum BallState
    {
        Freeze,
        Moving,
        EnableEat,
        None,
    }

    private IcecreamBallTouchReceiver touchReceiver;
    private IcecreamPhysicsHelper physicsHelper;

    private List<TasteType> tasteTypes;
    public List<TasteType> TasteTypes {
        get { return tasteTypes; }
    }

    /// <summary>
    /// Shared by all instances. Awake adds each ball, and a ball leaves the list when it falls, is
    /// eaten or finishes disappearing.
    /// </summary>
    private static List<IcecreamBall> ballList = new List<IcecreamBall>();

    private void Awake()
    {
        ballList.Add(this);
    }

    /// <summary>
    /// Starts the shrink tween for every Moving ball; the list is left unchanged during the loop
    /// because removal happens later, in OnDisappearFinish.
    /// </summary>
    public static void DestroyAllMovingBalls()
    {
        for (int i = 0; i < ballList.Count; i++)
        {
            if (ballList[i].state == BallState.Moving)
                ballList[i].Disappear();
        }
    }

    public static List<IcecreamBall> GetIcecreamBalls()
    {
        return ballList;
    }

    /// <summary>
    /// Destroys each entry that is not null, which skips balls already destroyed but still listed,
    /// then empties the list.
    /// </summary>
    public static void ResetBallInstances()
    {
        foreach (var ballInstance in ballList)
        {
            if (ballInstance != null)
            {
                GameObject.Destroy(ballInstance.gameObject);
            }
        }
        ballList.Clear();
    }

    /// <summary>
    /// Call once after spawning. It wires events from the physics helper, Drag, touch receiver and
    /// 2D collider, grows the ball from startSize to maxSize over growTime, and starts dragging
    /// with the given finger. The physics helper is fetched before SetTasteTypes because that
    /// method pushes colours to it.
    /// </summary>
    public void Initialize(IcecreamContainerData data, Texture2D icecreamTexture,List<Collider> dragColliders, Transform releasePlane, int fingerId, string soundEffectName, int price = 1)
    {
        this.price = price;
        releaseZ = releasePlane.position.z;
        transform.parent = Icecream.Instance.transform;

        // The syrup trigger stays off until FreezeBall.
        syrupCollider.enabled = false;

        physicsHelper = GetComponent<IcecreamPhysicsHelper>();
        physicsHelper.OnBallBounce+=HandleOnBallBounce;

        SetTextures(icecreamTexture);

        SetTasteTypes(data);

        DisablePhysics();

        this.fingerId = fingerId;
        drag = GetComponent<Drag>();
        drag.colliders = dragColliders;
        drag.OnDragEnd += OnDragEnd;

        transform.localScale = Vector3.one * startSize;
        var param = new LeanTweenParams();
        param.easeType = LeanTweenType.easeOutQuad;
        // LeanTween calls this method name on the ball when growth ends, and that call enables
        // touch.
        param.onComplete = "OnIcecreamBallMade";

        LeanTween.scale(gameObject, Vector3.one * maxSize, growTime, param.ToHash());

        touchReceiver = GetComponentInChildren<IcecreamBallTouchReceiver>();
        touchReceiver.OnBallTouch += OnTouch;
        // Touch stays off during growth, so the scoop can't be grabbed before OnIcecreamBallMade.
        touchReceiver.DisableTouch();

        // Stays blocked until FreezeBall clears it.
        touchReceiver.GetComponent<CameraDragBlock>().block = true;

        this.soundEffectName = soundEffectName;

        GetComponentInChildren<IcecreamBall2DCollider>().OnColliderDestroy += HandleOnColliderDestroy;

        Drag(fingerId);
    }

    private void SetTextures(Texture2D icecreamTexture)
    {
        ballRenderer.material.mainTexture = icecreamTexture;
    }

    private void SetTasteTypes(IcecreamContainerData data)
    {
        tasteTypes = new List<TasteType>(data.tasteTypes);

        List<Color> color = new List<Color>();
        // At most the first three tastes give colours; for four tastes A, B, C, D only A, B and C
        // reach the helper.
        for (int i = 0; i < tasteTypes.Count && i < 3; i++)
        {
            color.Add(IcecreamTextureHelper.GetTasteColor(tasteTypes[i]));
        }
        physicsHelper.SetColors(color.ToArray());
    }

    private void LateUpdate()
    {
        if (startDrag)
        {
            startDrag = false;
            Drag(fingerId);
        }
    }

    /// <summary>
    /// Only a held or moving ball can be grabbed. A ball in ice-cream-camera space is mapped
    /// through viewport coordinates into main-camera space at the same screen point, with the eye
    /// object detached so the jump doesn't carry it. Render queue 3002 draws the ball after resting
    /// balls at 3000.
    /// </summary>
    private void Drag(int fingerId)
    {
        if(state==BallState.Moving||state==BallState.None){
			ballRenderer.material.renderQueue = 3002;
			if(!inMainCamera){
				eyeFollowObject.parent = null;
                transform.position = Camera.main.ViewportToWorldPoint(IcecreamHelper.Instance.IcecreamCamera.WorldToViewportPoint(transform.position));
                eyeFollowObject.parent = transform;
			}
            drag.StartDragging(fingerId, Camera.main);
			state=BallState.None;
			// Back to None with physics off, so Update stops polling speed while the ball is held.
			DisablePhysics();
			IcecreamSoundEffectHelper.PlayEffectSoundInShop(soundEffectName, SoundEffectType.Ball);
		}       

	}

    private void DisablePhysics()
    {
        physicsHelper.DisablePhysics();
    }

    public void EnablePhysics()
    {
        physicsHelper.EnablePhysics();
    }

    public void EnablePhysicsForEat()
    {
        physicsHelper.EnablePhysicsForEat();
    }

    public void OnIcecreamBallMade()
    {
        // Cancels any tween left on the ball before touch is allowed.
        LeanTween.cancel(gameObject);

        touchReceiver.EnableTouch();
    }

    private void OnDragEnd(Drag drag)
    {
        drag.StopDragging();
        MoveToReleasePosition();

        Release();
    }

    /// <summary>
    /// First tries to land on another scoop seen by the ice-cream camera, otherwise projects onto
    /// the release plane. The touch receiver sits on the icecreamball layer only during these
    /// raycasts and returns to touchpanel afterwards.
    /// </summary>
    private void MoveToReleasePosition()
    {
        touchReceiver.gameObject.layer = LayerMask.NameToLayer("icecreamball");

        if (HitIcecreamBall())
        {
            inMainCamera = false;
        }
        else
        {
            MoveBallToReleasePlane();
        }

        touchReceiver.gameObject.layer = LayerMask.NameToLayer("touchpanel");
    }

    private bool HitIcecreamBall()
    {
        bool result = false;

        // Casts from the ice-cream camera through the current touch point, up to 50 units against
        // mask. A hit places the ball at that point with hit checks off.
        var ray = IcecreamHelper.Instance.IcecreamCamera.ScreenPointToRay(InputChecker.GetTouchPosition());
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit, 50, mask))
        {
            transform.position = hit.point;

            physicsHelper.DisableHitCheck();
            result = true;
        }

        return result;
    }

    private void MoveBallToReleasePlane()
    {
		// Casts from the main camera through the ball, up to 50 units. A hit on anything but the
		// release panel keeps the ball in main-camera space. Hitting the panel maps the ball into
		// ice-cream-camera space at the same screen point, turns hit checks on and lowers the
		// render queue to 3000. With no hit, the position and inMainCamera stay as they were.
		var ray = new Ray(Camera.main.transform.position, transform.position - Camera.main.transform.position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 50, mask))
        {
            transform.position = hit.point;

            if(hit.collider.GetComponent<IcecreamReleasePanel>() == null)
            {
                physicsHelper.DisableHitCheck();
                inMainCamera = true;
            }
            else
            {
                inMainCamera = false;
                physicsHelper.EnableHitCheck();
				ballRenderer.material.renderQueue = 3000;
				eyeFollowObject.parent = null;
                transform.position = IcecreamHelper.Instance.IcecreamCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(transform.position));
                eyeFollowObject.parent = transform;

            }

        }

    }

    private void OnDestroy()
    {
        if (eyeFollowObject != null)
        {
            GameObject.Destroy(eyeFollowObject.gameObject);
        }
    }

    private void Release()
    {
        // Moving state makes Update poll physicsHelper.CheckSpeed each frame.
        state = BallState.Moving;

        EnablePhysics();
        
        Icecream.Instance.OnIcecreamBallRelease(this);
    }

    private void Update()
    {
        if (state == BallState.Moving)
        {
            physicsHelper.CheckSpeed();
        }
    }

    void HandleOnBallBounce()
    {
        FreezeBall();
    }

    /// <summary>
    /// Runs only once, because later bounces return early. It turns on the syrup collider, stops
    /// touch, removes the scaling, Drag and input components, reports price and tastes, lets the
    /// camera drag again and parents the eye object to the camera drag.
    /// </summary>
    private void FreezeBall()
    {
        if(state==BallState.Freeze){
			return;
		}
        syrupCollider.enabled = true;
        state=BallState.Freeze;
        touchReceiver.DisableTouch();

        ResetComponentForEat();

        Icecream.Instance.SetIcecreamBall(price, tasteTypes);

        touchReceiver.GetComponent<CameraDragBlock>().block = false;

        Destroy(touchReceiver.GetComponent<UnityInputDetectorBehaviour>());

        PlayBallBuildSound();

        eyeFollowObject.parent = CameraDrag.Instance.transform;
    }

    void PlayBallBuildSound()
    {
        string soundName = "ballbuild";
        // Both clips share one pitch between 0.8 and 1.2. Integer Random.Range excludes its
        // maximum, so the names end in 1 to 4 and 1 to 2.
        float pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        soundName += UnityEngine.Random.Range(1, 5);
        SoundManager.PlayOneShot(soundName, "shop", -1f, 0f, pitch);
        SoundManager.PlayOneShot("ballvariation" + UnityEngine.Random.Range(1, 3), "shop", -1f, 0f, pitch);
    }

    /// <summary>
    /// The ball has fallen off: its sprinkles return to the pool, and it leaves the list before its
    /// object is destroyed.
    /// </summary>
    void HandleOnColliderDestroy()
    {
        SoundManager.PlayOneShot("balldrop", "shop", 0.8f);
        ResetSprinkles();
        ballList.Remove(this);
        Icecream.Instance.OnIcecreamBallFall();
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Each ScaleRelativeToCamera gets a destroy handler before it is destroyed, so the bounce size
    /// resets when the script goes.
    /// </summary>
    private void ResetComponentForEat(){
		ScaleRelativeToCamera[] scaleRelative = GetComponentsInChildren<ScaleRelativeToCamera>();
		if(scaleRelative!=null&&scaleRelative.Length>0){
			foreach(ScaleRelativeToCamera script in scaleRelative){
				script.OnScriptDestroy+=HandleOnScriptDestroy;
				GameObject.Destroy(script);
			}
		}
		Drag drag = GetComponent<Drag>();
		if(drag!=null){
			GameObject.Destroy(drag);
		}
		UnityInputDetectorBehaviour uid = GetComponent<UnityInputDetectorBehaviour>();
		if(uid!=null){
			GameObject.Destroy(uid);
		}       
	}

    void HandleOnScriptDestroy()
    {
        physicsHelper.ResetBounceSize();
    }

    /// <summary>
    /// Shrinks to zero over 0.3 s after a 0.2 s delay; OnDisappearFinish then removes and destroys
    /// the ball.
    /// </summary>
    private void Disappear()
    {
		var param = new LeanTweenParams();
		param.delay = 0.2f;
		param.onComplete = "OnDisappearFinish";
		param.easeType = LeanTweenType.easeInBack;

        LeanTween.scale(gameObject, Vector3.zero, 0.3f, param.ToHash());
    }

    void OnDisappearFinish()
    {
        // Eaten has already removed the ball, so the check covers both that path and
        // DestroyAllMovingBalls.
        if (ballList.Contains(this))
            ballList.Remove(this);
        ResetSprinkles();
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Adds a touch detector to the block collider's object that reports to OnTouch; in EnableEat
    /// state, a touch eats the ball.
    /// </summary>
    public void EnableEat()
    {
        UnityInputDetectorBehaviour uid = blockCollider.gameObject.AddComponent<UnityInputDetectorBehaviour>();
        uid.OnTouch += OnTouch;
        state = BallState.EnableEat;
        touchReceiver.EnableTouch();
    }

    /// <summary>
    /// While Moving, a touch schedules a re-grab by that finger for LateUpdate; in EnableEat, it
    /// eats the ball; other states ignore it.
    /// </summary>
    private void OnTouch(UnityInputDetectorTouch touch)
    {
        if (state == BallState.Moving)
        {
            fingerId = touch.fingerId;
            startDrag = true;
        }

        if (state == BallState.EnableEat)
        {
            Eaten();
        }
    }

    void Eaten()
    {
        ballList.Remove(this);
        blockCollider.enabled = false;
        Icecream.Instance.OnIcecreamBallEaten(this);
        Disappear();
    }

    /// <summary>
    /// Sprinkles move to the pool object's local origin, so destroying the ball does not destroy
    /// them with it.
    /// </summary>
    private void ResetSprinkles()
    {
        foreach (var sprinkle in GetComponentsInChildren<Sprinkle>())
        {
            sprinkle.transform.parent = ObjectsPoolerScript.current.transform;
            sprinkle.transform.localPosition = Vector3.zero;
        }

    }

}
