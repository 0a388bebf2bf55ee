/*
 * Serves SuperAwesome banner, interstitial and video ads through one persistent singleton and
 * turns AdMob banners off once a SuperAwesome banner loads. Start configures production mode and
 * starts loading the interstitial and bannerPadPlacementID placements. didLoadAd then files each
 * loaded ad by placement ID. Update applies the same level, purchase and 120-second rules as
 * GoogleMobileAdsManager, but closes the SABannerAd instead of hiding it. Load failures retry
 * after 5 seconds, switching between the two banner placements. Interstitial close, end or show
 * failure runs InterstitialFinishCallBack.
 */
using UnityEngine;
using System.Collections;
using SuperAwesome;

public class SuperAwesomeManager : MonoBehaviour, 
SALoaderInterface,
SAAdInterface,
SAParentalGateInterface,
SAVideoAdInterface
{
	private SuperAwesome.SABannerAd.BannerPosition position =
	SuperAwesome.SABannerAd.BannerPosition.BOTTOM;
	private SuperAwesome.SABannerAd.BannerColor color =
	SuperAwesome.SABannerAd.BannerColor.BANNER_GRAY;
	
	private const int interstitialPlacementID = 31108;
	private const int bannerPhonePlacementID = 31106;
	private const int bannerPadPlacementID = 31107;
	
	
	private static SuperAwesomeManager instance;
	
	/// <summary>
	/// loader2 loads interstitials and loader3 loads banners. RetryToLoadAD reuses both for
	/// retries.
	/// </summary>
	SALoader loader1, loader2, loader3;
	
	/// <summary>
	/// Each stays null until didLoadAd receives that placement, and the play methods do nothing
	/// while their ad is null.
	/// </summary>
	SAAd adBanner, adVideo, adInterstitial;

	SABannerAd bad;
	SAInterstitialAd iad;
	SAVideoAd vad;
	
	SABannerAd.BannerSize size;
	
	public System.Action InterstitialFinishCallBack;
	private float lastInterstitialTime;
	private float lastBannerTime;
	public GoogleMobileAdsManager googleMobileAdsManager;
	private bool isBannerShowing;
	
	public static SuperAwesomeManager Instance
	{
		get
		{
			// The first access with no instance creates a persistent GameObject. Adding the
			// component runs Awake, which registers it.
			if (instance == null) {
				GameObject go = new GameObject();
				instance = go.AddComponent<SuperAwesomeManager>();
				go.name = "SuperAwesomeManager";
				DontDestroyOnLoad(go);
			}
			
			return instance;
		}
	}
	
	public bool IsBannerShowing
	{
		get
		{
			return isBannerShowing;
		}
	}
	
	void Awake()
	{
		// Keeps the first instance across scene loads and destroys the whole GameObject of any
		// later duplicate.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
		loadAds ();
		// didLoadAd calls googleMobileAdsManager.DisableGoogleAD, so it needs this field assigned
		// before a banner finishes loading.
		if(googleMobileAdsManager == null)
		{
			googleMobileAdsManager = gameObject.AddComponent<GoogleMobileAdsManager>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.loadedLevel == 1 || Application.loadedLevel == 0 || Application.loadedLevel > 5 || OpenIABManager.Instance.hasPurchase)
		{
			if(isBannerShowing)
			{
				deleteBanner();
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
				deleteBanner();
			}
		}
	}
	
	public void loadAds()
	{
		SuperAwesome.SuperAwesome.instance.setConfigurationProduction();
		SuperAwesome.SuperAwesome.instance.disableTestMode();
		
		// load interstitial
		loader2 = SALoader.createInstance();
		loader2.loaderDelegate = this;
		loader2.loadAd ( interstitialPlacementID );
		
		// banner
		loader3 = SALoader.createInstance();
		loader3.loaderDelegate = this;
		// position is read only when playBanner builds an SABannerAd, so setTop or setBottom
		// affects the next banner shown, not the current one.
		setTop ();
		loader3.loadAd( bannerPadPlacementID );
	}
	
	public void setTop()
	{
		position = SABannerAd.BannerPosition.TOP;
	}
	public void setBottom()
	{
		position = SABannerAd.BannerPosition.BOTTOM;
	}
	public void setTransparent()
	{
		color = SABannerAd.BannerColor.BANNER_TRANSPARENT;
	}
	public void setGray()
	{
		color = SABannerAd.BannerColor.BANNER_GRAY;
	}
	public void set32050()
	{
		size = SABannerAd.BannerSize.BANNER_320_50;
	}
	public void set30050()
	{
		size = SABannerAd.BannerSize.BANNER_300_50;
	}
	public void set300250()
	{
		size = SABannerAd.BannerSize.BANNER_300_250;
	}
	public void set72890()
	{
		size = SABannerAd.BannerSize.BANNER_728_90;
	}
	
	public void PlayBannerIgnoreTime()
	{
		if(IsBannerShowing)
		{
			return;
		}
		// Zeroing lastBannerTime fails the > 1.0 check in playBanner, which skips the 300-second
		// cooldown for this one show.
		lastBannerTime = 0;
		playBanner();
	}
	
	public void playBanner()
	{
		if(adBanner != null)
		{
			float dtime = Time.time - lastBannerTime;
			// Same window as the AdMob manager: a banner hidden more than 120 s and less than 300
			// s after its last show is not replayed.
			if(lastBannerTime > 1.0f && dtime < 300f && dtime > 120)
			{
				return;
			}
			// A new SABannerAd is created on every show. deleteBanner closes only the most recent
			// one held in bad.
			bad = SABannerAd.createInstance();
			bad.setAd ( adBanner );
			bad.position = position;
			bad.size = size;
			bad.color = color;
			bad.adDelegate = this;
			bad.isParentalGateEnabled = false;
			bad.play();
			isBannerShowing = true;
			lastBannerTime = Time.time;
		}
	}
	
	public void deleteBanner()
	{
		if(bad != null)
		{
			bad.close();
			isBannerShowing = false;
		}
	}
	
	public bool playInterstitial ()
	{
		if(adInterstitial != null)
		{
			// Example: after a show at 100 s, every call before 340 s returns false.
			if(lastInterstitialTime > 1.0f && Time.time - lastInterstitialTime < 240f)
			{
				return false;
			}
			iad = SAInterstitialAd.createInstance();
			iad.setAd ( adInterstitial );
			iad.isParentalGateEnabled = false;
			iad.adDelegate = this;
			iad.play();
			lastInterstitialTime = Time.time;
			return true;
		}
		return false;
	}
	
	public void playVideo ()
	{
		if(adVideo != null)
		{
			vad = SAVideoAd.createInstance();
			vad.setAd ( adVideo );
			// Video ads keep the parental gate on, show a close button and stay open after
			// playback. allAdsEnded closes them.
			vad.isParentalGateEnabled = true;
			vad.shouldShowCloseButton = true;
			vad.shouldAutomaticallyCloseAtEnd = false;
			vad.adDelegate = this;
			vad.parentalGateDelegate = this;
			vad.videoAdDelegate = this;
			vad.play();
		}
	}
	
	void CheckInterstitialFinish(int placementId)
	{
		// adFailedToShow, adWasClosed and adEnded each call this method, so every one of those
		// events for the interstitial runs the callback.
		if(placementId == interstitialPlacementID && InterstitialFinishCallBack != null)
		{
			InterstitialFinishCallBack();
		}
	}
	#region SALoaderInterface implementation
	public void didLoadAd(SAAd ad) {
		print ("[Unity] - didLoadAd " + ad.placementId);
		// Video ads are matched against the placement ID defined by SwampyMenu; this class never
		// requests that placement itself.
		if(ad.placementId == SwampyMenu.videoPlacementID)
		{
			adVideo = ad;
		}
		else if(ad.placementId == interstitialPlacementID)
		{
			adInterstitial = ad;
		}
		else if(ad.placementId == bannerPhonePlacementID || ad.placementId == bannerPadPlacementID)
		{
			// Loading either banner placement switches the AdMob manager off and hides any AdMob
			// banner.
			googleMobileAdsManager.DisableGoogleAD();
			adBanner = ad;
			// bannerPadPlacementID selects the 728x90 size, and bannerPhonePlacementID selects
			// 320x50.
			if(ad.placementId == bannerPadPlacementID)
			{
				set72890 ();
			}
			else
			{
				set32050 ();
			}
		}
	}
	
	public void didFailToLoadAd(int placementId) {
		print ("[Unity] - didFailToLoadAd " + placementId);
		// A failed bannerPadPlacementID retries bannerPhonePlacementID, and the reverse. Any other
		// ID that is not the interstitial becomes bannerPadPlacementID.
		if(placementId != interstitialPlacementID)
		{
			placementId = placementId == bannerPadPlacementID ? bannerPhonePlacementID : bannerPadPlacementID;
		}
		// A coroutine started by name takes only this one argument. The string must match
		// RetryToLoadAD.
		StartCoroutine("RetryToLoadAD", placementId);
	}
	
	IEnumerator RetryToLoadAD(int placementId)
	{
		yield return new WaitForSeconds(5);
		
		if(placementId == interstitialPlacementID)
		{
			loader2.loadAd ( interstitialPlacementID );
		}
		else if(placementId == bannerPadPlacementID)
		{
			loader3.loadAd( bannerPadPlacementID );
		}
		else if(placementId == bannerPhonePlacementID)
		{
			loader3.loadAd( bannerPhonePlacementID );
		}
	}
	#endregion
	
	#region SAAdInterface implementation
	public void adWasShown(int placementId) {
		print ("[Unity] - adWasShown " + placementId);
	}
	public void adFailedToShow(int placementId) {
		print ("[Unity] - adFailedToShow" + placementId);
		CheckInterstitialFinish(placementId);
	}
	public void adWasClosed(int placementId) {
		print ("[Unity] - adWasClosed " + placementId);
		CheckInterstitialFinish(placementId);
	}
	public void adWasClicked(int placementId) {
		print ("[Unity] - adWasClicked " + placementId);
	}
	public void adHasIncorrectPlacement(int placementId) {
		print ("[Unity] - adHasIncorrectPlacement");
	}
	#endregion
	
	#region SAParentalGateInterface implementation
	public void parentalGateWasCanceled(int placementId) {
		print ("[Unity] - parentalGateWasCanceled " + placementId);
	}
	public void parentalGateWasFailed(int placementId) {
		print ("[Unity] - parentalGateWasFailed " + placementId);
	}
	public void parentalGateWasSucceded(int placementId) {
		print ("[Unity] - parentalGateWasSucceded " + placementId);
	}
	#endregion
	
	#region SAVideoAdInterface implementation
	public void adStarted(int placementId) {
		print ("[Unity] - adStarted " + placementId);
	}
	public void videoStarted(int placementId) {
		print ("[Unity] - videoStarted " + placementId);
	}
	public void videoReachedFirstQuartile(int placementId) {
		print ("[Unity] - videoReachedFirstQuartile " + placementId);
	}
	public void videoReachedMidpoint(int placementId) {
		print ("[Unity] - videoReachedMidpoint " + placementId);
	}
	public void videoReachedThirdQuartile(int placementId) {
		print ("[Unity] - videoReachedThirdQuartile " + placementId);
	}
	public void videoEnded(int placementId) {
		print ("[Unity] - videoEnded " + placementId);
	}
	public void adEnded(int placementId) {
		print ("[Unity] - adEnded " + placementId);
		CheckInterstitialFinish(placementId);
		
	}
	public void allAdsEnded(int placementId) {
		print ("[Unity] - allAdsEnded " + placementId);
		// Closes only the video ad created by the last playVideo call.
		if(vad != null)
		{
			vad.close ();
		}
	}
	#endregion
}
