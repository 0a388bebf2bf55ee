// Stand-in for the OpenIAB billing plug-in: its event manager component and the store inventory that
// OpenIABManager asks. No store is reached: the inventory is empty, so nothing is paid, unless a test's own call
// adds a purchase.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The plug-in's receiver of the store's answers; the game only adds it.</summary>
public class OpenIABEventManager : MonoBehaviour { }

public static class OpenIAB
{
	static readonly List<string> purchases = new List<string>();

	/// <summary>Whether the store's inventory holds a purchase of this product.</summary>
	public static bool HasPurchase(string sku) { return purchases.Contains(sku); }

	/// <summary>Host hooks for tests only: the store reports, or stops reporting, a purchase of this product.</summary>
	public static void AddPurchase(string sku) { if (!purchases.Contains(sku)) purchases.Add(sku); }
	public static void RemovePurchase(string sku) { purchases.Remove(sku); }
}
