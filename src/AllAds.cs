/*
 * Keeps one persistent AllAds object across scenes and wraps Unity Ads, Chartboost, AdMob banner
 * and interstitials, and Google Analytics. Start sets up every network, preloads ads and shows the
 * banner; later calls pick an ad, often at random between Unity Ads and Chartboost. Most
 * non-rewarded show calls do nothing while the NoAds preference is "true". Rewarded outcomes are
 * shown by instantiating the GameController's popup prefab under the GameController. Two rewarded
 * flows share Chartboost's events: IncentiveChartboost sets isRewardedVideoAsked so the permanent
 * handlers react, while doubleYourRewardChartboost adds temporary handlers that report to GameUp.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


using ChartboostSDK;
using UnityEngine.Advertisements;

public class AllAds : MonoBehaviour
{
	private const string MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
	private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	public GoogleMobileAdBanner banner;

	public GoogleAnalyticsV4 GA;
	protected static AllAds _instance;
	public static AllAds Instance
	{
		get{
			if (_instance == null)
			{
				_instance = FindObjectOfType<AllAds>();
			}
			return _instance;
		}
	}
	public bool isBannerOnScreen(){
		return banner.IsOnScreen;
	}

	/// <summary>
	/// Static, so it is shared by every AllAds and survives scene loads: the first instance to wake
	/// keeps itself alive and every later copy destroys itself in Awake.
	/// </summary>
	static bool isLoaded = false;
	bool isRewardedVideoAsked = false;	// the player asked for the video in IncentiveChartboost, not a doubling or the auto cache

	private void Awake()
	{
		if(!isLoaded){
			DontDestroyOnLoad(gameObject);
			isLoaded = true;
		}
		else{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The three permanent handlers serve IncentiveChartboost; OnDisable removes them so a disabled
	/// object gets no Chartboost callbacks.
	/// </summary>
	void OnEnable()
	{
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailedRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
	}
	void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo -= didFailedRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
	}
	public void Start()
	{
		
	// Chartboost is created before anything is cached, then one interstitial and one rewarded
	// video are cached at the default location, with auto-cache on so the SDK keeps caching.
	Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
	
	Chartboost.CreateWithAppId ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
	Chartboost.setAutoCacheAds (true);

	Chartboost.cacheInterstitial (CBLocation.Default);

	Chartboost.cacheRewardedVideo (CBLocation.Default);
	GA = FindObjectOfType<GoogleAnalyticsV4>();
	
	// Analytics is optional; tracking ids and app info are set before StartSession.
	if(GA != null) {
		GA.androidTrackingCode = GA.otherTrackingCode = GA.IOSTrackingCode = "YOUR_GA_TRACKING_ID";
		GA.productName = Application.productName; 
		GA.bundleVersion = Application.version; 
		GA.bundleIdentifier = Application.bundleIdentifier; 
		GA.StartSession();
		GA.LogScreen ("Home Screen");
	}
	
	//AdMob
		SA_Singleton<AndroidAdMobController>.instance.Init (MY_BANNERS_AD_UNIT_ID);
		// Init with the banner unit id runs just before this, so the interstitial id and targeting
		// are set before any interstitial or banner is requested below.
		SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID (MY_INTERSTISIALS_AD_UNIT_ID);
		SA_Singleton<AndroidAdMobController>.instance.SetGender (GoogleGender.Male);
		SA_Singleton<AndroidAdMobController>.instance.AddKeyword ("game");
		SA_Singleton<AndroidAdMobController>.instance.SetBirthday (1989, AndroidMonth.MARCH, 18);
		SA_Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment (false);

		StartInterstitialAd ();
		
		// A banner assigned in the Inspector is kept; otherwise a smart banner is created at the
		// bottom centre, then shown unless NoAds is set.
		if (banner == null) {
			createBanner ();
		}
		showBanner();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

    public void createBanner()
    {
        Debug.Log("createBanner Banner");
        if (banner == null)
        {
            banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        }
    }

    public void showBanner()
    {

        // NoAds must hold exactly "true"; any other value, including an unset key read as an empty
        // string, lets the banner show.
        if (PlayerPrefs.GetString("NoAds") == "true")
        {
            return;
        }
            banner.Show();
            Debug.Log("Showing Banner");

    }

    /// <summary>
    /// Same as showBanner but ignores NoAds.
    /// </summary>
    public void showBannerNew()
    {
        banner.Show();
        Debug.Log("Showing Banner");

    }
    public void hideBanner()
    {

        Debug.Log("hideBanner Banner");
        banner.Hide();
    }


    void StartInterstitialAd()
	{
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
		LoadInterstitialAd ();
	}
	void LoadInterstitialAd()
	{
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
	}
	/// <summary>
	/// The next interstitial is requested right after showing so a later call has one loaded.
	/// </summary>
	public void ShowInterstitialAd()
	{
		if (PlayerPrefs.GetString("NoAds") == "true")
		{
			return;
		}
		SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
		LoadInterstitialAd ();
	
	}

	
	/// <summary>
	/// Int Range(0,6) returns 0 to 5: rolls 1, 2 and 3 pick Unity Ads, rolls 0, 4 and 5 pick
	/// Chartboost, so each gets half. A roll of 4 fails the upper bound and goes to ShowCharboost.
	/// </summary>
	public void RandomAdsShow(){
		int generate_ad = UnityEngine.Random.Range(0,6);
		if(generate_ad>0 && generate_ad<4){
			
			ShowUnityAds();
		}
		else{
			ShowCharboost();
		}
	}
	/// <summary>
	/// Same split for rewarded video: 1 to 3 goes to Unity Ads, 0, 4 and 5 to Chartboost; neither
	/// path checks NoAds.
	/// </summary>
	public void RandomIncentivizedAdsShow(){
		int generate_ad = UnityEngine.Random.Range(0,6);
		if(generate_ad>0 && generate_ad<4){
			showUnityAdRewarded();
		}
		else{
			
			IncentiveChartboost();
		}

	}	
	public void ShowUnityAds()
	{
		if (PlayerPrefs.GetString("NoAds") == "true")
		{
			return;
		}

		Advertisement.Show ("defaultZone");
	}

	/// <summary>
	/// The callback compares the result's enum name; only Finished passes the addreward action to
	/// the popup. SetParent with false keeps the popup's local layout under the GameController.
	/// </summary>
	public void showUnityAdRewarded(){
		Advertisement.Show("rewardedVideoZone", new ShowOptions {
			resultCallback = result => {
				if(result.ToString()=="Finished")
				{
					GameController GC = FindObjectOfType<GameController>();
					GameObject popUp = Instantiate(GC.popup);
					popUp.GetComponent<PopUp>().setPopUp("Video Reward","You have been rewarded with 100 Cash.","CONTINUE","addreward");
					popUp.name = "VideoCompleted";
					popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
				}
				if(result.ToString()=="Skipped")
				{
					GameController GC = FindObjectOfType<GameController>();
									
					GameObject popUp = Instantiate(GC.popup);
					popUp.GetComponent<PopUp>().setPopUp("Video Skipped","You have skipped the video.","CONTINUE","ok");
					popUp.name = "VideoSkipped";
					popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
				}
				if(result.ToString()=="Failed")
				{
					GameController GC = FindObjectOfType<GameController>();
					
					GameObject popUp = Instantiate(GC.popup);
					popUp.GetComponent<PopUp>().setPopUp("Connection Failure","Check your internet connection!","CONTINUE","ok");
					popUp.name = "VideoFailure";
					popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
				}
			}
		});
	}
	public void ShowCharboost()
	{
		if (PlayerPrefs.GetString("NoAds") == "true")
		{
			return;
		}
		// Shows only an already cached interstitial; with none ready the call does nothing.
		if (Chartboost.hasInterstitial (CBLocation.Default))
		{
			Chartboost.showInterstitial (CBLocation.Default);
			print("showing chartboost interstitial");
		}		
	}
	//Rewarded-videos

	
	void didCompleteRewardedVideo(CBLocation location, int reward) {
		print("didCompleteRewardedVideo");
		// Only a video started by IncentiveChartboost pays out here, and clearing the flag makes
		// one request pay out once.
		if (!isRewardedVideoAsked) return;
		isRewardedVideoAsked = false;

		//Here, i am not using PopUp. because we can't have access to Mainscene because everytime popUp is not finding. instead we are using GameController prefab and its popUp....

		GameController GC = FindObjectOfType<GameController>();
		GameObject popUp = Instantiate(GC.popup);
		popUp.GetComponent<PopUp>().setPopUp("Video Reward","You have been rewarded with 100 Cash.","CONTINUE","addreward");
		popUp.name = "VideoCompleted";
		popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
	}
	
	void didFailedRewardedVideo(CBLocation location, CBImpressionError error) {
		print("didFailedRewardedVideo");
		if (!isRewardedVideoAsked) return;
		isRewardedVideoAsked = false;

		GameController GC = FindObjectOfType<GameController>();
		
		GameObject popUp = Instantiate(GC.popup);
		popUp.GetComponent<PopUp>().setPopUp("Connection Failure","Check your internet connection!","CONTINUE","ok");
		popUp.name = "VideoFailure";
		popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
	}
	
	/// <summary>
	/// It runs on every rewarded-video dismissal, since it does not check isRewardedVideoAsked.
	/// </summary>
	void didDismissRewardedVideo(CBLocation location) 
	{
		print("didDismissRewardedVideo");

		GameController GC = FindObjectOfType<GameController>();
		
		GameObject popUp = Instantiate(GC.popup);
		popUp.GetComponent<PopUp>().setPopUp("Video Skipped","You have skipped the video.","CONTINUE","ok");
		popUp.name = "VideoSkipped";
		popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
	}
	/// <summary>
	/// The flag is set before showing so the permanent handlers know this video was requested; with
	/// no cached video a Video Unavailable popup appears at once.
	/// </summary>
	public void IncentiveChartboost()
	{
		if (Chartboost.hasRewardedVideo(CBLocation.Default))
		{
			isRewardedVideoAsked = true;
			Chartboost.showRewardedVideo(CBLocation.Default);
		} 
		else {

			GameController GC = FindObjectOfType<GameController>();
			GameObject popUp = Instantiate(GC.popup);
			popUp.GetComponent<PopUp>().setPopUp("Video Unavailable","Check your internet connection or Try again later.","OK","ok");
			popUp.name = "VideoNotAvailable";
			popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
		}
		
	}
	/// <summary>
	/// Leaves isRewardedVideoAsked unset so the reward handlers stay silent, and adds temporary
	/// handlers that report completed, incomplete or failed to GameUp.doubleReward. With no cached
	/// video it reports failed immediately.
	/// </summary>
	public void doubleYourRewardChartboost()
	{
		if (Chartboost.hasRewardedVideo (CBLocation.Default))
		{
			Chartboost.showRewardedVideo(CBLocation.Default);
			Chartboost.didDismissRewardedVideo += Chartboost_didDismissRewardedVideo;//here we returning back data after "x" time or completing video...
			Chartboost.didCompleteRewardedVideo += Chartboost_didCompleteRewardedVideo;
			Chartboost.didFailToLoadRewardedVideo += Chartboost_didFailToLoadRewardedVideo;
		}

		else
		{
			GameUp gup = FindObjectOfType<GameUp>();
			gup.doubleReward("failed");
		}
	}

	/// <summary>
	/// Each temporary handler calls this first, so the first event for the video detaches all three
	/// and GameUp hears one outcome.
	/// </summary>
	void removeDoubleRewardHandlers ()
	{
		Chartboost.didDismissRewardedVideo -= Chartboost_didDismissRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= Chartboost_didCompleteRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo -= Chartboost_didFailToLoadRewardedVideo;
	}

	void Chartboost_didFailToLoadRewardedVideo (CBLocation arg1, CBImpressionError arg2)
	{
		removeDoubleRewardHandlers ();
		print ("You failed it bastered");
		GameUp gup = FindObjectOfType<GameUp>();
		gup.doubleReward("failed");
	}

	void Chartboost_didCompleteRewardedVideo (CBLocation arg1, int arg2) {
		removeDoubleRewardHandlers ();
		print ("You Completed it bastered");
		GameUp gup = FindObjectOfType<GameUp>();
		gup.doubleReward("completed");
	}


	void Chartboost_didDismissRewardedVideo (CBLocation obj) {
		removeDoubleRewardHandlers ();
		print ("You skipped it bastered");
		GameUp gup = FindObjectOfType<GameUp>();
		gup.doubleReward("incomplete");
	}

}
