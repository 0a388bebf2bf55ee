// Level builder: the objects of this level that the game's code reaches on the jobs' paths.
using UnityEngine;

namespace Play
{
	public static class StartLevel
	{
		public static void Build()
		{
		}
	}
}
