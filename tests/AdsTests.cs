/*
 * Drives the game through the test player and checks the ad managers that the intro and shop
 * levels hold. It covers the SuperAwesome banner in the shop, how a held purchase removes it, the
 * AdMob banner, interstitial spacing, retries after failed loads and purchases made through an ad.
 * Each test starts from a scene reached by ToIntro or ShopTests.ToShop and advances game time with
 * Player.Wait or Player.Frames, so every timing in the asserts is in game seconds. Tests that add
 * a second GoogleMobileAdsManager on a new GameObject destroy it at the end, so later tests see
 * only the level's own managers.
 */
using System.Linq;
using GoogleMobileAds.Api;
using Play;
using SuperAwesome;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Ads and purchases, through the ads managers that the in-game UI level holds.</summary>
	public class AdsTests : GameTest
	{
		/// <summary>
		/// Looked up on each access. AdMob is the GoogleMobileAdsManager that sits on the same
		/// GameObject as the SuperAwesome manager.
		/// </summary>
		static SuperAwesomeManager SuperAwesomeAds { get { return SuperAwesomeManager.Instance; } }
		static GoogleMobileAdsManager AdMob { get { return SuperAwesomeAds.GetComponent<GoogleMobileAdsManager>(); } }

		[Fact]
		public void BannersShowOnlyInTheShopAndNotAfterAPurchase()
		{
			ToIntro();
			Assert.False(SuperAwesomeAds.IsBannerShowing);
			Assert.False(AdMob.IsBannerShowing);

			ShopTests.ToShop();
			Assert.True(SuperAwesomeAds.IsBannerShowing);
			Assert.Single(SABannerAd.playing);
			// The SuperAwesome banner switches the AdMob banner off.
			Assert.False(AdMob.IsBannerShowing);

			Assert.False(OpenIABManager.Instance.hasPurchase);
			// Two frames after the test product is added, the manager reports the purchase and the
			// shop banner is gone. Removing the purchase brings the banner back and leaves no
			// purchase behind for other tests.
			OpenIAB.AddPurchase("android.test.purchased");
			Player.Frames(2);
			Assert.True(OpenIABManager.Instance.hasPurchase);
			Assert.False(SuperAwesomeAds.IsBannerShowing);
			Assert.Empty(SABannerAd.playing);
			OpenIAB.RemovePurchase("android.test.purchased");
			Player.Frames(2);
			Assert.True(SuperAwesomeAds.IsBannerShowing);

			// An AdMob banner shown in the shop stays shown once it has loaded.
			GameObject other = new GameObject("OtherAds");
			GoogleMobileAdsManager otherAdMob = other.AddComponent<GoogleMobileAdsManager>();
			// A fresh manager gets one second to load its banner, and the last BannerView created
			// is taken to be its own.
			Player.Wait(1f);
			Assert.True(otherAdMob.IsBannerShowing);
			Assert.True(BannerView.live.Last().shown);
			Object.Destroy(other);
		}

		[Fact]
		public void ABannerShowsForTwoMinutesAndComesBackAfterFive()
		{
			ShopTests.ToShop();
			// deleteBanner clears the banner the shop already showed, so timing starts from
			// PlayBannerIgnoreTime.
			SuperAwesomeAds.deleteBanner();
			SuperAwesomeAds.PlayBannerIgnoreTime();
			float shown = Time.time;
			Assert.True(SuperAwesomeAds.IsBannerShowing);
			// The banner should hide about 120 s after showing and return about 300 s after, which
			// is 180 s off. The WaitFor limits of 125 and 185 sit a few seconds beyond those, and
			// the ranges allow for frame steps.
			Assert.True(WaitFor(() => !SuperAwesomeAds.IsBannerShowing, 125f));
			Assert.InRange(Time.time - shown, 119f, 122f);
			Assert.True(WaitFor(() => SuperAwesomeAds.IsBannerShowing, 185f));
			Assert.InRange(Time.time - shown, 299f, 302f);
		}

		[Fact]
		public void InterstitialsAreSpacedAndTellWhenTheyFinish()
		{
			ToIntro();
			int finished = 0;
			// Both callbacks count into one variable, so a total of 2 after a second means each
			// interstitial finished once.
			SuperAwesomeAds.InterstitialFinishCallBack = () => finished++;
			AdMob.InterstitialFinishCallBack = () => finished++;
			AdMob.EnableGoogleAD();
			Assert.True(SuperAwesomeAds.playInterstitial());
			Assert.True(AdMob.playInterstitial());
			Player.Wait(1f);
			Assert.Equal(2, finished);
			// After 201 s in total, neither manager will play. After 242 s, both will, so the
			// expected spacing lies between those two times.
			Player.Wait(200f);
			Assert.False(SuperAwesomeAds.playInterstitial());
			Assert.False(AdMob.playInterstitial());
			Player.Wait(41f);
			Assert.True(SuperAwesomeAds.playInterstitial());
			// A closed interstitial is replaced by a new one.
			Assert.True(AdMob.playInterstitial());
			AdMob.DisableGoogleAD();
		}

		[Fact]
		public void FailedLoadsAreRetried()
		{
			ToIntro();
			// Reads the manager's bannerPadPlacementID field and queues that placement to fail
			// once. The queue empties once the load consumes the entry. The size field stays
			// 728x90 at first and has fallen back to 320x50 five seconds later.
			SALoader.failNextLoad.Add(Build.Get<int>(SuperAwesomeAds, "bannerPadPlacementID"));
			SuperAwesomeAds.loadAds();
			Player.Wait(1f);
			Assert.Empty(SALoader.failNextLoad);
			Assert.Equal(SABannerAd.BannerSize.BANNER_728_90, Build.Get<SABannerAd.BannerSize>(SuperAwesomeAds, "size"));
			Player.Wait(5f);
			Assert.Equal(SABannerAd.BannerSize.BANNER_320_50, Build.Get<SABannerAd.BannerSize>(SuperAwesomeAds, "size"));

			// With the next AdMob load set to fail, the new manager adds one BannerView to live.
			// Ten seconds later the count is the same, but the last entry is a different object.
			BannerView.failNextLoad = true;
			int banners = BannerView.live.Count;
			GameObject other = new GameObject("OtherAds");
			other.AddComponent<GoogleMobileAdsManager>();
			Player.Wait(1f);
			Assert.Equal(banners + 1, BannerView.live.Count);
			BannerView failed = BannerView.live.Last();
			Player.Wait(10f);
			// The retry's banner replaces the failed one.
			Assert.Equal(banners + 1, BannerView.live.Count);
			Assert.NotSame(failed, BannerView.live.Last());
			Object.Destroy(other);
		}

		[Fact]
		public void OnlyAValidPurchaseThroughAnAdIsFinished()
		{
			ToIntro();
			// Uses the last interstitial the intro created. An unknown product gives null, and the
			// test product gives a finished result.
			InterstitialAd interstitial = InterstitialAd.all.Last();
			Assert.Null(interstitial.SimulatePurchase("some.other.item"));
			Assert.True(interstitial.SimulatePurchase("android.test.purchased").isFinished);
		}
	}
}
