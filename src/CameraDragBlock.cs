/*
 * Flag that CameraDragChecker reads on hit colliders; while block is true, a touch there starts no
 * drag.
 */
using UnityEngine;

public class CameraDragBlock : MonoBehaviour
{
    public bool block = true;
}
