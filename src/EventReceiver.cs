/*
 * Interface for objects that receive an animation event by name.
 */
using UnityEngine;

public interface EventReceiver
{
	void OnAnimationEvent (string eventName);
}
