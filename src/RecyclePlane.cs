/*
 * Empty component with no members; attaching it gives a GameObject this type.
 */
using UnityEngine;

public class RecyclePlane : MonoBehaviour
{
}
