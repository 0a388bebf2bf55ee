// Stand-in for the SuperAwesome ads SDK: the loader, banner, interstitial and video ads and the four delegate
// interfaces. No ad server is reached: a load answers its delegate on a later frame (didFailToLoadAd when a test
// asked that placement's next load to fail); playing an ad tells the delegates on the next frame that it was shown,
// a video also runs through to its end, an interstitial is closed by the viewer a frame later, and close() reports
// adWasClosed. Host hooks (for tests) say so.
using System.Collections.Generic;

namespace SuperAwesome
{
	public class SuperAwesome
	{
		public static readonly SuperAwesome instance = new SuperAwesome();

		public void setConfigurationProduction() { }
		public void disableTestMode() { }
	}

	public class SAAd
	{
		public int placementId;
	}

	public interface SALoaderInterface
	{
		void didLoadAd(SAAd ad);
		void didFailToLoadAd(int placementId);
	}

	public interface SAAdInterface
	{
		void adWasShown(int placementId);
		void adWasClosed(int placementId);
	}

	/// <summary>No parental gate is shown here, so none of its answers is sent.</summary>
	public interface SAParentalGateInterface { }

	public interface SAVideoAdInterface
	{
		void adStarted(int placementId);
		void videoStarted(int placementId);
		void videoReachedFirstQuartile(int placementId);
		void videoReachedMidpoint(int placementId);
		void videoReachedThirdQuartile(int placementId);
		void videoEnded(int placementId);
		void adEnded(int placementId);
		void allAdsEnded(int placementId);
	}

	public class SALoader
	{
		/// <summary>Host hook: placements whose next load fails; each entry is used up by one load.</summary>
		public static readonly List<int> failNextLoad = new List<int>();

		public SALoaderInterface loaderDelegate;

		public static SALoader createInstance() { return new SALoader(); }

		public void loadAd(int placementId)
		{
			bool fail = failNextLoad.Remove(placementId);
			NativeCallbacks.Later(() =>
			{
				if (fail) loaderDelegate.didFailToLoadAd(placementId);
				else loaderDelegate.didLoadAd(new SAAd { placementId = placementId });
			});
		}
	}

	public class SABannerAd
	{
		public enum BannerPosition { TOP, BOTTOM }
		public enum BannerColor { BANNER_GRAY, BANNER_TRANSPARENT }
		public enum BannerSize { BANNER_320_50, BANNER_300_50, BANNER_300_250, BANNER_728_90 }

		/// <summary>Host hook: the banners on screen (played and not closed).</summary>
		public static readonly List<SABannerAd> playing = new List<SABannerAd>();

		public BannerPosition position;
		public BannerSize size;
		public BannerColor color;
		public SAAdInterface adDelegate;
		public bool isParentalGateEnabled;
		SAAd ad;

		public static SABannerAd createInstance() { return new SABannerAd(); }

		public void setAd(SAAd ad) { this.ad = ad; }

		public void play()
		{
			playing.Add(this);
			NativeCallbacks.Later(() => adDelegate.adWasShown(ad.placementId));
		}

		public void close()
		{
			playing.Remove(this);
			NativeCallbacks.Later(() => adDelegate.adWasClosed(ad.placementId));
		}
	}

	public class SAInterstitialAd
	{
		public bool isParentalGateEnabled;
		public SAAdInterface adDelegate;
		SAAd ad;

		public static SAInterstitialAd createInstance() { return new SAInterstitialAd(); }

		public void setAd(SAAd ad) { this.ad = ad; }

		public void play()
		{
			NativeCallbacks.Later(() =>
			{
				adDelegate.adWasShown(ad.placementId);
				NativeCallbacks.Later(() => adDelegate.adWasClosed(ad.placementId));
			});
		}
	}

	public class SAVideoAd
	{
		public bool isParentalGateEnabled;
		public bool shouldShowCloseButton;
		public bool shouldAutomaticallyCloseAtEnd;
		public SAAdInterface adDelegate;
		public SAParentalGateInterface parentalGateDelegate;
		public SAVideoAdInterface videoAdDelegate;
		SAAd ad;

		public static SAVideoAd createInstance() { return new SAVideoAd(); }

		public void setAd(SAAd ad) { this.ad = ad; }

		public void play()
		{
			int id = ad.placementId;
			NativeCallbacks.Later(() =>
			{
				adDelegate.adWasShown(id);
				videoAdDelegate.adStarted(id);
				videoAdDelegate.videoStarted(id);
				videoAdDelegate.videoReachedFirstQuartile(id);
				videoAdDelegate.videoReachedMidpoint(id);
				videoAdDelegate.videoReachedThirdQuartile(id);
				videoAdDelegate.videoEnded(id);
				videoAdDelegate.adEnded(id);
				videoAdDelegate.allAdsEnded(id);
				if (shouldAutomaticallyCloseAtEnd) close();
			});
		}

		public void close() { NativeCallbacks.Later(() => adDelegate.adWasClosed(ad.placementId)); }
	}
}

/// <summary>The SDK's demo menu, of which the game reads only the video placement; the game loads no video.</summary>
public class SwampyMenu
{
	public static int videoPlacementID;
}
