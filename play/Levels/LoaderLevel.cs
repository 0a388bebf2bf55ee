// Level builder: the loading cover (`icecreamloader`), added on top of the current level by CustomLoader. Its clip
// covers the screen in 0.4 s (OnAnimatedIn: the loader freezes it there while the levels change) and uncovers it
// by 1 s (OnAnimatedOut: input comes back and the loader goes).
using UnityEngine;

namespace Play
{
	public static class LoaderLevel
	{
		public static void Build()
		{
			GameObject loader = Play.Build.Object("CustomLoader");
			loader.AddComponent<Animation>().AddClip(Play.Build.Clip("loader", 1f, false, (0.4f, "OnAnimatedIn"), (1f, "OnAnimatedOut")));
			loader.AddComponent<CustomLoader>();
		}
	}
}
