/*
 * Shows AdMob banner and interstitial ads and retries failed loads. Start requests both ads.
 * Update then runs each frame and hides the banner in levels 0, 1 and above 5, or once
 * OpenIABManager reports a purchase. In other levels it shows the banner and hides it again after
 * 120 seconds. Interstitials appear only through playInterstitial, at most once per 240 seconds;
 * closing one requests the next and then runs InterstitialFinishCallBack. DisableGoogleAD hides
 * the banner and makes Update and playInterstitial do nothing until EnableGoogleAD is called.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections;

public class GoogleMobileAdsManager : MonoBehaviour {
	/// <summary>
	/// Set by DisableGoogleAD, which SuperAwesomeManager calls when one of its own banners loads,
	/// so the two banner sources do not show together.
	/// </summary>
	private bool isDisabled;
	
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;
	
	private float deltaTime;
	/// <summary>
	/// Time.time of the last show, or 0 if none. The cooldown checks require a value above 1.0, so
	/// a show recorded in the first second counts as never shown.
	/// </summary>
	private float lastInterstitialTime;
	private float lastBannerTime;
	/// <summary>
	/// True from playBanner until hideBanner. HandleAdOpened hides the view without clearing this
	/// flag.
	/// </summary>
	private bool isBannerShowing;
	public bool IsBannerShowing
	{
		get
		{
			return isBannerShowing;
		}
	}
	/// <summary>
	/// Invoked after an interstitial closes, once the next interstitial has already been requested.
	/// </summary>
	public Action InterstitialFinishCallBack;
	public void DisableGoogleAD()
	{
		hideBanner();
		isDisabled = true;
	}
	public void EnableGoogleAD()
	{
		isDisabled = false;
	}
	public bool playInterstitial()
	{
		if(!isDisabled && interstitial != null && interstitial.IsLoaded())
		{
			// Example: an interstitial shown at 50 s makes every call before 290 s return false
			// without showing.
			if(lastInterstitialTime > 1.0f && Time.time - lastInterstitialTime < 240f)
			{
				return false;
			}
			interstitial.Show();
			lastInterstitialTime = Time.time;
			return true;
		}
		return false;
	}
	// Use this for initialization
	void Start () {
		loadAds ();
	}
	
	// Update is called once per frame
	void Update () {
		if(isDisabled)
		{
			return;
		}
		// Banners are off in levels 0, 1 and anything above 5, and for players with a purchase;
		// only levels 2 to 5 show them.
		if(Application.loadedLevel == 1 || Application.loadedLevel == 0 || Application.loadedLevel > 5 || OpenIABManager.Instance.hasPurchase)
		{
			if(isBannerShowing)
			{
				hideBanner();
			}
		}
		else
		{
			if(!isBannerShowing)
			{
				playBanner();
			}
			else if(lastBannerTime > 1.0f && Time.time - lastBannerTime > 120f)
			{
				// This expiry hide feeds playBanner's cooldown, so a banner is shown for about 120
				// s and then stays hidden until 300 s after it last appeared.
				hideBanner();
			}
		}
	}
	
	private void loadAds()
	{
		RequestBanner ();
		RequestInterstitial ();
	}

	/// <summary>
	/// Started by name from HandleAdFailedToLoad, so renaming this method stops the retry.
	/// </summary>
	IEnumerator DelayRequestBanner()
	{
		yield return new WaitForSeconds(10f);
		RequestBanner ();
	}

	IEnumerator DelayRequestIntersitial()
	{
		yield return new WaitForSeconds(10f);
		RequestInterstitial ();
	}

	/// <summary>
	/// Each call destroys the previous BannerView and builds a new one, so retries after a failure
	/// replace it.
	/// </summary>
	private void RequestBanner()
	{
		destroyBanner();
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}
	private void playBanner()
	{
		if(bannerView != null)
		{
			// Example: shown at 10 s and hidden by Update at 131 s, dtime is 121, so it returns.
			// It keeps returning until dtime reaches 300, and the banner reappears at 310 s. A
			// banner hidden within 120 s, for example by a level change, may show again at once.
			float dtime = Time.time - lastBannerTime;
			if(lastBannerTime > 1.0f && dtime < 300f && dtime > 120)
			{
				return;
			}
			bannerView.Show ();
			isBannerShowing = true;
			lastBannerTime = Time.time;
		}
	}
	private void destroyBanner()
	{
		if(bannerView != null)
		{
			bannerView.Destroy();
		}
	}
	private void hideBanner()
	{
		if(bannerView != null)
		{
			bannerView.Hide ();
			isBannerShowing = false;
		}
	}
	
	private void RequestInterstitial()
	{
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
		
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		// Attaches a GoogleMobileAdsManagerHandler as the in-app purchase processor for this
		// interstitial. Each request builds a new InterstitialAd, so the handler must be attached
		// again every time.
		interstitial.SetInAppPurchaseProcessor(new GoogleMobileAdsManagerHandler());
		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
						.Build();
	}
	
	private void RequestRewardBasedVideo()
	{
		string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
		
		rewardBasedVideo.LoadAd (createAdRequest(), adUnitId);
	}
	
	private void ShowInterstitial()
	{
		// Unlike playInterstitial, this ignores isDisabled and the 240-second cooldown.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
		else {
			print("Interstitial is not ready yet." );
		}
	}
	
	private void ShowRewardBasedVideo()
	{
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		} else {
			print ("Reward based video ad is not ready yet.");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print ("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleFailedToReceiveAd event received with message: "
		                    + args.Message);
		// The string must match DelayRequestBanner exactly. Each failure schedules one new request
		// 10 s later, which may fail and schedule another.
		StartCoroutine ("DelayRequestBanner");
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		// isBannerShowing stays true, so Update will not call playBanner again until the
		// 120-second expiry runs hideBanner.
		bannerView.Hide ();
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	#endregion
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print ("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleInterstitialFailedToLoad event received with message: "
		                    + args.Message);
		// The name must match DelayRequestIntersitial as spelled. Each failure schedules one
		// reload 10 s later.
		StartCoroutine ("DelayRequestIntersitial");
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		// Requests the next interstitial before the callback runs, so the callback sees a new, not
		// yet loaded ad in interstitial.
		RequestInterstitial();
		if(InterstitialFinishCallBack != null)
		{
			InterstitialFinishCallBack();
		}
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	#endregion
	
	#region RewardBasedVideo callback handlers
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print ("HandleRewardBasedVideoLoaded event received.");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print ("HandleRewardBasedVideoFailedToLoad event received with message: "
		                    + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
	}
	
	/// <summary>
	/// Reads the reward's type and amount only to log them. No game state changes here.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print("HandleRewardBasedVideoRewarded event received for "
		               + amount.ToString() + " " + type);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
	
	#endregion
}
