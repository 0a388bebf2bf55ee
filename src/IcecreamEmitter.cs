using UnityEngine;
using System.Collections;

/// <summary>
/// Base for emitters that call TryEmitNewObject while held nearly still, at most once per
/// timeDuration. StartEmit begins a polling coroutine after a 0.5 s wait, and StopEmit ends it.
/// Subclasses can call GetStartPosition to find where a ray from the main camera through the
/// emitter meets an IcecreamReleasePanel.
/// </summary>
public abstract class IcecreamEmitter : MonoBehaviour
{
    [SerializeField]
    protected float timeDuration = 0.3f;
    [SerializeField]
    protected float triggerSpeed = 0.1f;

    protected Vector2 lastPosition = Vector2.zero;
    
    protected abstract void TryEmitNewObject();

    public void StartEmit()
    {
        StartCoroutine(Emit());

        OnEmitStart();
    }

    protected virtual void OnEmitStart()
    {
        //do nothing
    }

    public void StopEmit()
    {
        // Stops every coroutine on this behaviour, including any a subclass started.
        StopAllCoroutines();
    }

    IEnumerator Emit()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            if (MoveTrigger())
            {
                TryEmitNewObject();
                yield return new WaitForSeconds(timeDuration);
            }

            yield return null;
        }

    }

    protected virtual bool MoveTrigger()
    {
        bool enable = false;
        // Speed in units per second, using x and y only. For example, 0.001 units in a 0.02 s
        // frame gives 0.05, which is under the default 0.1, so it emits.
        enable = (Vector2.Distance(transform.position, lastPosition) / Time.deltaTime) <= triggerSpeed;
        lastPosition = transform.position;

        return enable;
    }

    protected virtual bool GetStartPosition(out Vector3 startPosition)
    {
        startPosition = Vector3.zero;
        bool found = false;
        Ray ray = new Ray(Camera.main.transform.position, transform.position - Camera.main.transform.position);
        RaycastHit[] hits = Physics.RaycastAll(ray, 50, 1 << LayerMask.NameToLayer("releasepanel"));
        foreach (RaycastHit hit in hits)
        {
            if(hit.transform.GetComponent<IcecreamReleasePanel>() != null)
            {
                startPosition = hit.point;
                found = true;
                break;
            }
        }

        return found;
    }
}
