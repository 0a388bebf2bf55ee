// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): banners, interstitials, reward videos and the
// in-app purchase processor that an interstitial hands purchases to. No ad network is reached: a load answers on a
// later frame with OnAdLoaded, or OnAdFailedToLoad when a test asked the next load to fail; a banner's Show and Hide
// have nothing to draw and only keep whether it is shown; a shown interstitial is spent, opens on the next frame and
// the viewer closes it on the frame after (no viewer taps a banner, so OnAdOpening never comes). Host hooks (for
// tests) say so.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; internal set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; internal set; }
		public double Amount { get; internal set; }
	}

	public class BannerView
	{
		/// <summary>Host hooks: the banners made and not destroyed; whether the next banner load fails.</summary>
		public static readonly List<BannerView> live = new List<BannerView>();
		public static bool failNextLoad;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>Host hook: whether Show came after the last Hide.</summary>
		public bool shown { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { live.Add(this); }

		public void LoadAd(AdRequest request)
		{
			bool fail = failNextLoad;
			failNextLoad = false;
			NativeCallbacks.Later(() =>
			{
				if (!live.Contains(this)) return;
				if (fail) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
				else OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Show() { shown = true; }
		public void Hide() { shown = false; }
		public void Destroy() { live.Remove(this); }
	}

	public class InterstitialAd
	{
		/// <summary>Host hooks: every interstitial made; whether the next interstitial load fails.</summary>
		public static readonly List<InterstitialAd> all = new List<InterstitialAd>();
		public static bool failNextLoad;

		bool loaded;
		IDefaultInAppPurchaseProcessor processor;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId) { all.Add(this); }

		public void LoadAd(AdRequest request)
		{
			bool fail = failNextLoad;
			failNextLoad = false;
			NativeCallbacks.Later(() =>
			{
				if (fail) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
				else
				{
					loaded = true;
					OnAdLoaded?.Invoke(this, EventArgs.Empty);
				}
			});
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			NativeCallbacks.Later(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				NativeCallbacks.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
			});
		}

		public void SetInAppPurchaseProcessor(IDefaultInAppPurchaseProcessor processor) { this.processor = processor; }

		/// <summary>
		/// Host hook: the viewer buys this product from the ad. The processor vets the product and, when it takes it,
		/// gets the completed purchase. Null when there is no processor or it refuses the product.
		/// </summary>
		public InAppPurchaseResult SimulatePurchase(string sku)
		{
			if (processor == null || !processor.IsValidPurchase(sku)) return null;
			InAppPurchaseResult result = new InAppPurchaseResult();
			processor.ProcessCompletedInAppPurchase(result);
			return result;
		}
	}

	public class RewardBasedVideoAd
	{
		bool loaded;

		public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() { }
	}

	public interface IDefaultInAppPurchaseProcessor
	{
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
		bool IsValidPurchase(string sku);
	}

	public interface IInAppPurchaseResult
	{
		void FinishPurchase();
	}

	/// <summary>Host hook: the completed purchase that SimulatePurchase hands on; it records being finished.</summary>
	public class InAppPurchaseResult : IInAppPurchaseResult
	{
		public bool isFinished { get; private set; }

		public void FinishPurchase() { isFinished = true; }
	}
}
