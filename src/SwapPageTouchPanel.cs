/*
 * Marker component: CheckInput starts drags only on colliders that carry it.
 */
using UnityEngine;

public class SwapPageTouchPanel : MonoBehaviour {
}
