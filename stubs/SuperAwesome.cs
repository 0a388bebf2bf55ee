// Stand-in for the SuperAwesome ads SDK. Skeleton: declarations only.
namespace SuperAwesome
{
	public class SuperAwesome
	{
		public static SuperAwesome instance = new SuperAwesome();
		public void setConfigurationProduction() { }
		public void disableTestMode() { }
	}

	public class SAAd
	{
		public int placementId;
	}

	public interface SALoaderInterface { }
	public interface SAAdInterface { }
	public interface SAParentalGateInterface { }
	public interface SAVideoAdInterface { }

	public class SALoader
	{
		public SALoaderInterface loaderDelegate;
		public static SALoader createInstance() { return new SALoader(); }
		public void loadAd(int placementId) { }
	}

	public class SABannerAd
	{
		public enum BannerPosition { TOP, BOTTOM }
		public enum BannerColor { BANNER_GRAY, BANNER_TRANSPARENT }
		public enum BannerSize { BANNER_320_50, BANNER_300_50, BANNER_300_250, BANNER_728_90 }

		public BannerPosition position;
		public BannerSize size;
		public BannerColor color;
		public SAAdInterface adDelegate;
		public bool isParentalGateEnabled;
		public static SABannerAd createInstance() { return new SABannerAd(); }
		public void setAd(SAAd ad) { }
		public void play() { }
		public void close() { }
	}

	public class SAInterstitialAd
	{
		public bool isParentalGateEnabled;
		public SAAdInterface adDelegate;
		public static SAInterstitialAd createInstance() { return new SAInterstitialAd(); }
		public void setAd(SAAd ad) { }
		public void play() { }
	}

	public class SAVideoAd
	{
		public bool isParentalGateEnabled;
		public bool shouldShowCloseButton;
		public bool shouldAutomaticallyCloseAtEnd;
		public SAAdInterface adDelegate;
		public SAParentalGateInterface parentalGateDelegate;
		public SAVideoAdInterface videoAdDelegate;
		public static SAVideoAd createInstance() { return new SAVideoAd(); }
		public void setAd(SAAd ad) { }
		public void play() { }
		public void close() { }
	}
}

public class SwampyMenu
{
	public static int videoPlacementID;
}
