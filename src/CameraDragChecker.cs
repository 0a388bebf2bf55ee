/*
 * Polls touches each frame and raises OnTouch, which CameraDrag uses to start a drag, unless the
 * touch lands on a collider with an active CameraDragBlock. It checks first through the ice cream
 * camera, then through the main camera, both on the "touchpanel" layer.
 */
using UnityEngine;
using System.Collections;

public class CameraDragChecker : MonoBehaviour {

	

    public delegate void CameraDragCheckerHandler();
    public event CameraDragCheckerHandler OnTouch;
    
	// Use this for initialization
	void Start () {
        StartCoroutine(CheckCameraDrag());
	}
	
    IEnumerator CheckCameraDrag()
    {
        while (true)
        {
            if (InputChecker.GetTouchDown())
            {
                // OnTouch fires only on the frame a touch begins, and only when something is
                // subscribed.
                if (CheckOnTouch() && OnTouch != null)
                {
                    OnTouch();
                }
            }
            yield return null;
        }
    }

    bool CheckOnTouch()
    {
        bool onTouch = true;
        // Through the ice cream camera only the nearest hit is checked; through the main camera
        // every hit within 50 units is checked.
        if (HitIcecreamBall())
        {
            onTouch = false;
        }
        else
        {
            Ray ray = Camera.main.ScreenPointToRay(InputChecker.GetTouchPosition());
            Debug.DrawRay(Camera.main.transform.position, ray.direction * 1000, Color.red);
            RaycastHit[] hits = Physics.RaycastAll(ray, 50, 1 << LayerMask.NameToLayer("touchpanel"));
            foreach (RaycastHit hit in hits)
            {
                // Holding T logs each hit collider and pauses the editor, for inspecting what
                // blocked a touch.
                if (Input.GetKey(KeyCode.T))
                {
                    Debug.Log(hit.collider.name);
                }
                CameraDragBlock block = hit.collider.GetComponent<CameraDragBlock>();
                if (block != null && block.block)
                {
                    onTouch = false;
                    break;
                }
            }

            if (Input.GetKey(KeyCode.T))
            {
                Debug.Break();
            }
        }

        return onTouch;
    }

    bool HitIcecreamBall()
    {
        bool hit = false;
        Ray ray = IcecreamHelper.Instance.IcecreamCamera.ScreenPointToRay(InputChecker.GetTouchPosition());
        Debug.DrawRay(IcecreamHelper.Instance.IcecreamCamera.transform.position, ray.direction, Color.blue);
        RaycastHit h;
        if (Physics.Raycast(ray, out h, Mathf.Infinity, 1 << LayerMask.NameToLayer("touchpanel")))
        {
            CameraDragBlock block = h.collider.GetComponent<CameraDragBlock>();
            if (block != null && block.block)
            {
                hit = true;
            }
        }

        return hit;
    }
}
