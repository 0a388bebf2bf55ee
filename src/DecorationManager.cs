/*
 * Turns touch on or off for the decorations under this object by enabling or disabling their
 * colliders.
 */
using UnityEngine;

public class DecorationManager : MonoBehaviour
{
    IcecreamDecoration[] decorations;

    public void EnableTouch()
    {
        // Looked up afresh on each call, so decorations added since the last call are included.
        decorations = GetComponentsInChildren<IcecreamDecoration>();
        foreach(IcecreamDecoration decoration in decorations)
        {
            decoration.collider.enabled = true;
        }
    }

    public void DisableTouch()
    {
        decorations = GetComponentsInChildren<IcecreamDecoration>();
        foreach (IcecreamDecoration decoration in decorations)
        {
            decoration.collider.enabled = false;
        }
    }

}
