using UnityEngine;

public static class AnimationHelper
{
	public static void SetPlaySpeed(Animation animation, float speed) { }
}
