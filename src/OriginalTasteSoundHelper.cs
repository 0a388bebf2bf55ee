/*
 * When set, OriginalTaste pieces colliding with this object play a landing sound.
 */
using UnityEngine;

public class OriginalTasteSoundHelper : MonoBehaviour {

	public bool allowSound = false;
}
