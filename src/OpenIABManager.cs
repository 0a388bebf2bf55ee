using UnityEngine;

/// <summary>
/// Billing wrapper that OpenIABManagerLoader adds. hasPurchase tells whether the store's inventory holds the game's
/// product; both ad managers read it every frame and keep their banners off while it is true.
/// </summary>
public class OpenIABManager : MonoBehaviour
{
	/// <summary>
	/// The product bought through the ads: the one SKU that GoogleMobileAdsManagerHandler accepts.
	/// </summary>
	private const string sku = "android.test.purchased";

	public static OpenIABManager Instance { get; private set; }

	/// <summary>
	/// Asked of the inventory on every read, so a purchase counts from the frame it is made.
	/// </summary>
	public bool hasPurchase
	{
		get { return OpenIAB.HasPurchase(sku); }
	}

	void Awake()
	{
		// The first live instance is kept, so the copy that a reloaded level brings (and destroys
		// again) does not replace it.
		if (Instance == null)
		{
			Instance = this;
		}
	}
}
