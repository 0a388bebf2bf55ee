/*
 * Collects dropped ingredients, lets the player hold a button to blend them, then swaps the pile
 * for a finished taste model. Dragging an item opens the lid and a fall closes it, while
 * PutStuffIn sorts each item into the taste or add-on list, parents it under newTaste and tweens
 * it to a waiting spot before physics drops it. Once a taste is inside and the lid closes, the
 * button is enabled. Holding it raises splashHeight past 1.2, which disables the button, freezes
 * the items and shrinks newTaste before ShowNewTaste. Releasing after that ends the kitchen scene
 * and opens the lid.
 */
using UnityEngine;
using System.Collections.Generic;

public class Blender : MonoBehaviour 
{ 
    [SerializeField] Transform tasteWaitPosition;
    [SerializeField] int maxTasteCount;
    [SerializeField] int maxAddOnCount;
    [SerializeField] NewTaste newTaste;
    [SerializeField] float hintInterval;
    [SerializeField] float splashRiseSpeed;
    [SerializeField] float splashFallSpeed;
    
    BlenderButton button;
    BlenderLid lid;
    BlenderBlade blade;
    BlenderSplash splash;
    bool blendDone;
    float splashHeight;
    bool setColor;
    bool hasTaste;
    List<OriginalTaste> tasteList = new List<OriginalTaste>();
    List<AddOnStuff> addOnList = new List<AddOnStuff>();

    void Awake()
    {
        // These are static events, so they are added in Awake and removed in OnDestroy; a
        // destroyed blender then stops handling drags.
        StuffInBlender.OnStuffDragStart += HandleOnStuffDragStart;
        StuffInBlender.OnStuffFall += HandleOnStuffFall;
    }

    void OnDestroy()
    {
        StuffInBlender.OnStuffDragStart -= HandleOnStuffDragStart;
        StuffInBlender.OnStuffFall -= HandleOnStuffFall;
    }

    void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        button = GetComponentInChildren<BlenderButton>();
        button.OnButtonTouch += OnButtonTouch;
        button.OnButtonHold += HandleOnButtonHold;
        button.OnButtonRelease += OnButtonRelease;

        lid = GetComponentInChildren<BlenderLid>();
        lid.OnLidOpen += HandleOnLidOpen;
        lid.OnLidClose += HandleOnLidClose;

        blade = GetComponentInChildren<BlenderBlade>();

        splash = GetComponentInChildren<BlenderSplash>();
        splash.StartWorking();
        // The splash starts flat; afterwards only the hold handler and Update change its height.
        splash.SetHeight(0);
    }

    void OnButtonTouch()
    {
        button.StopHint();
        blade.TurnOnBlade();
        SetSplashColors();
    }

    void HandleOnButtonHold()
    {
        if (splashHeight < 1.2f)
        {
            // Hold adds rise plus fall speed while Update takes away fall speed, so the net climb
            // is splashRiseSpeed per second when both run each frame. With rise 0.6 and fall 0.4,
            // hold adds 1.0/s and Update removes 0.4/s, so the splash reaches 1.2 in about 2 s.
            splashHeight += Time.deltaTime * (splashRiseSpeed + splashFallSpeed);
        }
        else
        {
            // Nothing resets blendDone, so once it is set, every later release counts as a
            // finished blend.
            blendDone = true;
            NewTasteDone();
        }
    }

    void OnButtonRelease()
    {
        blade.TurnOffBlade();
        if (blendDone)
        {
            BlendDone();
        }
        else
        {
            // A release before 1.2 shows the hint again, and Update lets the splash sink back.
            button.ShowHint(3);
        }
    }

    void BlendDone()
    {
        KitchenScene kitchenScene = SceneStepManager.GetCurrentScene() as KitchenScene;
        if (kitchenScene != null)
        {
            kitchenScene.KitchenSceneDone();
        }
        lid.Open(1.5f);
    }

    void HideUIDoneButton()
    {
        InGameUI.HideUIButton(UIButtonType.Done, false);
    }

    void SetSplashColors()
    {
        // Colors are rebuilt only when a taste was added since the last touch, in the same order
        // as tasteList.
        if (!setColor)
        {
            return;
        }

        List<Color> colors = new List<Color>();
        foreach (OriginalTaste taste in tasteList)
        {
            Color color = IcecreamTextureHelper.GetTasteColor(taste.GetTasteType());
            colors.Add(color);
        }
        Color[] colorsArray = colors.ToArray();
        splash.SetColors(colorsArray);
        setColor = false;
    }

    void Update()
    {
        // The height drops by the fall speed each frame until it is no longer positive. The last
        // value passed to SetHeight can be slightly below zero.
        if (splashHeight > 0)
        {
            splashHeight -= Time.deltaTime * splashFallSpeed;
            splash.SetHeight(splashHeight);
        }
    }

    public void PutStuffIn(StuffInBlender stuff)
    {
        StuffInBlender.stuffInBlenderRenderQueue++;
        HideUIDoneButton();
        AddStuffInList(stuff);

        LeanTweenParams param = new LeanTweenParams();
        // LeanTween calls OnNewTasteMoveFinish by name on this object and passes the item along.
        param.onComplete = "OnNewTasteMoveFinish";
        param.onCompleteParams = stuff;
        param.onCompleteTarget = gameObject;

        float time = 0.3f;

        Vector3 position = tasteWaitPosition.position;
        // This spreads items sideways by up to 0.5 on either side of the wait position.
        position.x += Random.Range(-1f, 1f) * 0.5f;

        LeanTween.move(stuff.gameObject, position, time, param.ToHash());

        lid.Close(0.8f);
    }

    void HandleOnStuffDragStart()
    {
        lid.Open();
    }

    void HandleOnStuffFall()
    {
        lid.Close();
    }

    void AddStuffInList(StuffInBlender stuff)
    {
        //taste

        stuff.transform.parent = newTaste.transform;
        // Items are sorted by casting. An item that is neither type is still parented under
        // newTaste but is never counted or frozen.
        OriginalTaste originalTaste = stuff as OriginalTaste;
        if (originalTaste != null)
        {
            tasteList.Add(originalTaste);
            newTaste.AddNewTasteType(originalTaste.GetTasteType());
            setColor = true;
            hasTaste = true;
            button.SetTasteCount(tasteList.Count);
            // Because the check is >=, the event fires on reaching the limit and again for every
            // extra taste.
            if (tasteList.Count >= maxTasteCount)
            {
                ReachMaxTasteCount();
            }
        }
        
        //addOn

        AddOnStuff addOn = stuff as AddOnStuff;
        if (addOn != null)
        {
            addOnList.Add(addOn);
            newTaste.AddAddOnStuffType(addOn.Type);
            if (addOn.Type == AddOnSutffType.Chocolate)
            {
                splash.SetHasChocolate(addOn.transform);
            }
            if (addOn.Type == AddOnSutffType.Cookie)
            {
                splash.SetHasCookie(addOn.transform);
            }
            if (addOnList.Count >= maxAddOnCount)
            {
                ReachMaxAddOnCount();
            }
        }
    }

    public delegate void BlenderHandler();
    public event BlenderHandler OnReachMaxTasteCount;
    public event BlenderHandler OnReachMaxAddOnCount;

    void ReachMaxTasteCount()
    {
        if (OnReachMaxTasteCount != null)
        {
            OnReachMaxTasteCount();
        }
    }

    void ReachMaxAddOnCount()
    {
        if (OnReachMaxAddOnCount != null)
        {
            OnReachMaxAddOnCount();
        }
    }

    void OnNewTasteMoveFinish(object newOriginalTasteObject)
    {
        StuffInBlender newOriginalTaste = newOriginalTasteObject as StuffInBlender;
        // Physics is turned on only after the tween has placed the item, so the fall starts from
        // the wait position.
        newOriginalTaste.EnablePhysics(new Vector3(0, -270, 0));
    }

    void HandleOnLidClose()
    {
        // Closing the lid with only add-ons inside leaves the button disabled; hasTaste is never
        // cleared.
        if (hasTaste)
        {
            button.ShowHint(0);
            button.EnableButton();
        }
    }

    void HandleOnLidOpen()
    {
    }

    void NewTasteDone()
    {
        button.DisableButton();
        ChangeIntoNewTaste();
    }

    void ChangeIntoNewTaste()
    {
        // The items are frozen first so they stay put while their parent, newTaste, shrinks.
        DisablePhysics();
        OldTasteScaleIn();
    }
    
    void DisablePhysics()
    {
        foreach (OriginalTaste taste in tasteList)
        {
            if (taste != null)
            {
                taste.DisablePhysics();
            }
        }

        foreach (AddOnStuff addOn in addOnList)
        {
            if (addOn != null)
            {
                addOn.DisablePhysics();
            }
        }
    }

    void OldTasteScaleIn()
    {
        LeanTweenParams param = new LeanTweenParams();
        param.onComplete = "ShowNewTaste";
        param.onCompleteTarget = gameObject;
        param.easeType = LeanTweenType.easeInBack;
        // Scaling newTaste to zero in 0.1 s shrinks every ingredient parented under it;
        // ShowNewTaste then runs.
        LeanTween.scale(newTaste.gameObject, Vector3.zero, 0.1f, param.ToHash());
    }

    void ShowNewTaste()
    {
        button.StopHint();
        newTaste.ShowNewTasteModel();
    }
}
