// Registers the prefabs and assets that the game loads with Resources.Load.
using UnityEngine;

namespace Play
{
	public static class Prefabs
	{
		public static void Register()
		{
			AnimalPrefab.Register();
			StartLevel.RegisterPrefabs();
			IcecreamLevel.RegisterPrefabs();
			KitchenLevel.RegisterPrefabs();
			IngameUiLevel.RegisterPrefabs();
		}
	}
}
