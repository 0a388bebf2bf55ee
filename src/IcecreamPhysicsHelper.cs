/*
 * Gives an ice-cream ball 2D physics, tracks its speed over recent frames, and squashes it in a
 * bounce when its child colliders are hit from below. Trigger hits from IcecreamBall2DCollider
 * children are collected until CheckBounce runs through a zero-delay Invoke; if their summed
 * direction lies within 30 degrees of up, the ball bounces, and otherwise it is pushed sideways. A
 * cone hit bounces straight up at once. CheckSpeed must be called each frame to feed the speed
 * used for squash size, push force and particles, and hits count only between EnableHitCheck and
 * DisableHitCheck.
 */
using UnityEngine;

using System.Collections.Generic;

public class IcecreamPhysicsHelper : MonoBehaviour {

    [SerializeField]
    private IcecreamBounceHelper bounceHelper;
    [SerializeField]
    private float maxDegree;
    [SerializeField]
    private float maxDegreeSpeed;

    public delegate void PhysicsHandler();
    public event PhysicsHandler OnBallBounce;

    private IcecreamBall2DCollider[] colliders;

    private List<Vector3> colliderPositionList = new List<Vector3>();

    private Vector3 oldPosition;
    private Vector3 originalLocalSize;

    private float speed;
    private bool enableHitCheck;

    private Color[] colors;

    #region record speed
    // recent distances and frame times
    private List<float> distanceList = new List<float>();
    /// <summary>
    /// Only full windows give a speed, so speed stays at 0 after a reset until recordCount frames
    /// are recorded.
    /// </summary>
    private List<float> timeList = new List<float>();
    // number of recent records kept
    private int recordCount = 4;

    #endregion

    /// <summary>
    /// Fetched lazily, and subscribes to each child's trigger event on first use, so hits arrive
    /// only after some method has read Colliders; Bounce can read the field directly because of
    /// this.
    /// </summary>
    private IcecreamBall2DCollider[] Colliders
    {
        get
        {
            if (colliders == null)
            {
                colliders = GetComponentsInChildren<IcecreamBall2DCollider>();
                foreach (IcecreamBall2DCollider col in colliders)
                {
                    col.OnBallTriggerEnter += HandleOnBallTriggerEnter;
                }
            }

            return colliders;
        }
    }

    public void SetColors(Color[] colors)
    {
        this.colors = colors;
    }

    public void DisableHitCheck()
    {
        enableHitCheck = false;
    }

    public void EnableHitCheck()
    {
        enableHitCheck = true;
    }

    public void EnablePhysicsForEat()
    {
        foreach (IcecreamBall2DCollider col in Colliders)
        {
            // The target is 80% of the current scale, and the collider grows there from 0.2 in 0.5
            // s.
            Vector3 localScale = col.transform.localScale * 0.8f;
            col.transform.localScale = Vector3.one * 0.2f;
            LeanTween.scale(col.gameObject, localScale, 0.5f);
            col.collider2D.enabled = true;
            col.collider2D.isTrigger = false;
        }
        rigidbody2D.isKinematic = false;
        rigidbody2D.drag = 4;
    }

    public void DisablePhysics()
    {
        // The next Record measures distance from where physics stopped.
        oldPosition = transform.position;
        foreach (IcecreamBall2DCollider col in Colliders)
        {
            col.collider2D.enabled = false;
        }
        rigidbody2D.isKinematic = true;
    }

    public void EnablePhysics()
    {
        foreach (IcecreamBall2DCollider col in Colliders)
        {
            col.collider2D.enabled = true;
        }
        rigidbody2D.isKinematic = false;
        // Mass is the square of the x scale, e.g. scale 1.5 gives mass 2.25.
        rigidbody2D.mass = transform.localScale.x * transform.localScale.x;
        rigidbody2D.velocity = Vector2.zero;

        ResetSpeedStatistics();
    }

    private void ResetSpeedStatistics()
    {
        distanceList.Clear();
        timeList.Clear();
        speed = 0;
    }

    public void SetKinematicFalse()
    {
        rigidbody2D.isKinematic = false;
    }

    public void CheckSpeed()
    {
        Record();

        float distanceSum = 0;
        float timeSum = 0;

        for (int i = 0; i < distanceList.Count; i++)
        {
            distanceSum += distanceList[i];
            timeSum += timeList[i];
        }

        // Speed changes only once the window is full, e.g. distances 0.1, 0.2, 0.1, 0.2 over 0.02
        // s each give 0.6 / 0.08 = 7.5; otherwise the previous speed stays.
        if (timeSum > 0 && distanceList.Count == recordCount)
        {
            speed = distanceSum / timeSum;
        }
        oldPosition = transform.position;
    }

    private void Record()
    {
        float distance = Vector3.Distance(transform.position, oldPosition);
        // A jump of 5 or more units records neither distance nor time, so the two lists stay
        // paired and a single large jump doesn't count.
        if (distance < 5)
        {
            if (distanceList.Count >= recordCount)
            {
                distanceList.RemoveAt(0);
            }
            distanceList.Add(distance);
        }
        else
        {
            return;
        }

        if (timeList.Count >= recordCount)
        {
            timeList.RemoveAt(0);
        }
        timeList.Add(Time.deltaTime);
    }

    private void HandleOnBallTriggerEnter(IcecreamBall2DCollider c, bool cone)
    {
        if (enableHitCheck)
        {
            if (cone)
            {
                DisableHitCheck();
                Bounce(Vector3.up);
                // Cancels any pending side check so the cone bounce isn't followed by a second
                // decision.
                CancelInvoke("CheckBounce");
            }
            else
            {
                colliderPositionList.Add(c.transform.position);

                if (!IsInvoking("CheckBounce"))
                {
                    // The deferred check lets hits from several child colliders be summed into one
                    // direction.
                    Invoke("CheckBounce", 0f);
                }
            }
        }
    }

    void CheckBounce()
    {
        Vector3 dir;
        if (CheckAngle(out dir))
        {
            DisableHitCheck();
            Bounce(dir);
        }
        else
        {
            PushAway(dir);
        }

    }

    bool CheckAngle(out Vector3 dir)
    {
        bool isBounced = false;
        dir = Vector3.zero;

        foreach (Vector3 position in colliderPositionList)
        {
            // Each term points from a hit collider to the ball's centre, e.g. hits below-left and
            // below-right sum to about straight up.
            dir += (transform.position - position);
        }

        colliderPositionList.Clear();

        // Measured against the reverse of 2D gravity; only a bounce normalizes dir, so PushAway
        // gets the raw sum.
        if (Vector3.Angle(-Physics2D.gravity, dir) < 30)
        {
            isBounced = true;
            dir.Normalize();
        }

        return isBounced;
    }

    private void Bounce(Vector3 dir)
    {
        bounceHelper.transform.up = dir;
        originalLocalSize = bounceHelper.transform.localScale;

        // The squash grows with speed and is full maxDegree from maxDegreeSpeed on.
        float deadlineDegree = Mathf.Lerp(0, maxDegree, Mathf.Clamp(speed, 0, maxDegreeSpeed) / maxDegreeSpeed);

        GameObject iceCreamObject = GetComponentInChildren<Renderer>().gameObject;
        // Puts the renderer's object under bounceHelper, so the squash tween scales the visible
        // ice cream.
        iceCreamObject.transform.parent = bounceHelper.transform;

        // E.g. maxDegree 0.3, maxDegreeSpeed 10 and speed 5 give a squash of 0.15, turning scale
        // (1, 1) into (1.15, 0.85) and lowering the position by 0.15.
        Vector3 scale = bounceHelper.transform.localScale;
        scale.x *= (1 + deadlineDegree);
        scale.y *= (1 - deadlineDegree); // horizental lerp

        Vector3 newLocalPosition = bounceHelper.transform.localPosition;
        newLocalPosition.y -= deadlineDegree; // fix vertical position bug

        rigidbody2D.isKinematic = true;

        if (OnBallBounce != null)
        {
            OnBallBounce();
        }

        // pingPong with repeat 2 squashes and returns, then calls ResetBounceSize here; both
        // tweens share these parameters, so it is called twice.
        object[] paraAry = new object[]{
            "loopType", LeanTweenType.pingPong,
            "repeat", 2,
            "onComplete", "ResetBounceSize",
            "onCompleteTarget", gameObject
        };

        LeanTween.scale(bounceHelper.gameObject, scale, 0.2f, paraAry);
        LeanTween.moveLocal(bounceHelper.gameObject, newLocalPosition, 0.2f, paraAry);

        foreach (IcecreamBall2DCollider col in colliders)
        {
            col.freezed = true;
        }

        bounceHelper.ShowParticles(colors, speed);
    }

    private void PushAway(Vector3 dir)
    {
        // Only the horizontal part is kept, and force grows with speed, e.g. dir (0.4, 0.2) at
        // speed 2 gives force (4, 0).
        dir.y = 0;
        rigidbody2D.AddForce(dir * speed * 5);
    }

    public void ResetBounceSize()
    {
        // Only the call that comes after both tweens have stopped restores position and scale.
        if (!LeanTween.isTweening(bounceHelper.gameObject))
        {
            bounceHelper.transform.localPosition = Vector3.zero;
            bounceHelper.transform.localScale = originalLocalSize;
        }
    }

}
