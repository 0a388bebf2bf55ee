// Level builder: the parents page (landscape or portrait).
using UnityEngine;

namespace Play
{
	public static class ParentsPageLevel
	{
		public static void Build(bool landscape)
		{
		}
	}
}
