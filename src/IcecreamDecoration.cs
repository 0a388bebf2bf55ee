/*
 * Lets a decoration sprite be dragged and dropped, and makes it stick to a ball touch receiver it
 * falls into. On drop it moves to the releasepanel hit point, is mapped into the ice-cream
 * camera's space, and gets gravity. A trigger with an IcecreamBallTouchReceiver reparents it there
 * and freezes it after a delay based on its speed. A static queue of attached decorations limits
 * their number: once more than 30 are queued, Initialize makes the oldest fall again.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class IcecreamDecoration : MonoBehaviour, DestoryableObject
{

    /// <summary>
    /// Static, so it keeps entries across instances until ResetDecorationQueue clears it.
    /// </summary>
    private static Queue<IcecreamDecoration> decorationQueue = new Queue<IcecreamDecoration>();

    private Drag drag;
    private tk2dSprite pic;
    private string soundEffectName;

    private bool attached = false;

    void Start()
    {
        drag = GetComponent<Drag>();
        drag.OnDragStart += OnDragStart;
        drag.OnDragEnd += OnDragEnd;
    }

    void OnDragStart(Drag drag)
    {
        // detch parent
        transform.parent = null;

        IcecreamSoundEffectHelper.PlayEffectSoundInShop(soundEffectName, SoundEffectType.Decoration);

        // enable physics
        rigidbody.isKinematic = false;

        // tween movement
        MoveUp();
    }

    void OnDragEnd(Drag drag)
    {
        // set proper z position
        Vector3 localPosi = pic.transform.localPosition;
        localPosi.z = 0;
        pic.transform.localPosition = localPosi;
        // Flattens the sprite's z, then moves the root to where the sprite shows and re-centres
        // the sprite, so the visible position is kept.
        transform.position = pic.transform.position;

        // reset sprite position
        pic.transform.localPosition = new Vector3(0, 0, -0.1f);

        // set hit area
        GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0);
        GetComponent<BoxCollider>().center = Vector3.zero;

        // set to proper releasepanel
        Ray ray = new Ray(Camera.main.transform.position, pic.transform.position - Camera.main.transform.position);
        // Casts from the camera through the sprite and takes the first returned hit that has an
        // IcecreamReleasePanel; with no such hit, the position stays where the sprite was.
        RaycastHit[] hits = Physics.RaycastAll(ray, 50, (1 << LayerMask.NameToLayer("releasepanel")));
        foreach (RaycastHit hit in hits)
        {
            if (hit.transform.GetComponent<IcecreamReleasePanel>() != null)
            {
                transform.position = hit.point;
                break;
            }
        }

        // Takes the main camera's viewport point and finds the same viewport point in
        // IcecreamCamera's world, so the object keeps its spot on screen.
        transform.position = (IcecreamHelper.Instance.IcecreamCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(transform.position)));
        drag.autoStartAndStop = false;

        // reset velocity of physics
        rigidbody.velocity = Vector3.zero;
        rigidbody.useGravity = true;
    }

    void OnTriggerEnter(Collider c)
    {
        // The attached flag allows a single attach, and so a single queue entry, per decoration.
        if (!attached && c.GetComponent<IcecreamBallTouchReceiver>() != null)
        {
            AttachTo(c.transform);
        }
    }

    private void AttachTo(Transform hitPoint)
    {
        attached = true;

        decorationQueue.Enqueue(this);

        // re-attach to ball
        transform.parent = hitPoint.parent;

        // change transparency
        GetComponentInChildren<Renderer>().material.renderQueue = 3000;

        // freeze
        float delay = 0.15f - Mathf.Clamp(rigidbody.velocity.magnitude / 30, 0, 0.15f);
        Invoke("Freeze", delay);
    }

    private void Freeze()
    {
        rigidbody.isKinematic = true;
        collider.enabled = false;

        // remove components
        Destroy(GetComponent<Drag>());
        // With Drag and input components removed, a frozen decoration can no longer be dragged.
        Destroy(GetComponent<UnityInputDetectorBehaviour>());
        Destroy(GetComponent<CameraDragBlock>());
        Destroy(GetComponentInChildren<ScaleRelativeToCamera>());
    }

    public void MoveUp()
    {
        iTweenParams iparams = new iTweenParams();

        Vector3 localPosi = pic.transform.localPosition;

        iparams.isLocal = true;

        localPosi.y += 0.15f;

        iparams.time = 0.1f;
        iparams.position = localPosi;

        iTween.MoveTo(pic.gameObject, iparams.ToHash());
    }

    public void Initialize(Collider col, string spriteName, string soundEffectName)
    {
        // Only one decoration is dropped per call, and the new one joins the queue only when it
        // attaches.
        if (decorationQueue.Count > 30)
        {
            IcecreamDecoration decoration = decorationQueue.Dequeue();
            decoration.ForceFall();
        }

        GetComponent<Drag>().colliders[0] = col;
        // The collider stays off during the 0.2 s scale-in, and OnScaleOutFinish turns it back on.
        collider.enabled = false;
        pic = GetComponentInChildren<tk2dSprite>();
        pic.spriteId = pic.GetSpriteIdByName(spriteName);
        pic.transform.localPosition = new Vector3(0, 0, -0.1f);
        // Integer Random.Range gives a tilt of -40 to 9 degrees.
        pic.transform.Rotate(0, 0, Random.Range(-40, 10));

        this.soundEffectName = soundEffectName;

        ScaleOut();
    }

    private void ScaleOut()
    {
        transform.localScale = Vector3.zero;
        LeanTweenParams p = new LeanTweenParams();
        p.easeType = LeanTweenType.easeOutBack;
        p.onComplete = "OnScaleOutFinish";
        LeanTween.scale(this.gameObject, Vector3.one * 1.4f, 0.2f, p.ToHash());
    }

    private void OnScaleOutFinish()
    {
        collider.enabled = true;
    }

    private void ForceFall()
    {
        // Undoes Freeze's kinematic state and disabled collider, but the components Freeze
        // destroyed stay gone.
        rigidbody.isKinematic = false;
        collider.enabled = true;
        rigidbody.WakeUp();
    }

    public static void ResetDecorationQueue()
    {
        decorationQueue.Clear();
    }

}
