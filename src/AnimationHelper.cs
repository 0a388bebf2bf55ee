using UnityEngine;

public static class AnimationHelper
{
	/// <summary>
	/// Sets the speed of every state of the animation; 0 freezes it where it is.
	/// </summary>
	public static void SetPlaySpeed(Animation animation, float speed)
	{
		foreach (AnimationState state in animation)
		{
			state.speed = speed;
		}
	}
}
