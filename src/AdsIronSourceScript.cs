using UnityEngine;

/// <summary>
/// ironSource wrapper: starts the SDK, loads interstitials and banners, and forwards the SDK's
/// static events to AdsController.
/// </summary>
public class AdsIronSourceScript : MonoBehaviour
{
	public static AdsIronSourceScript instance;
	bool isLog;
	string ironAppKey;
	internal bool isLoadedInterstitial;

	/// <summary>
	/// The SDK is told about pause and resume so it can track the app lifecycle.
	/// </summary>
	void OnApplicationPause(bool pause) {
		IronSource.Agent.onApplicationPause(pause);
	}

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
			// Read from AdsController before SetId so its log line honours the shared log setting.
			isLog = AdsController.isLog;
			if (string.IsNullOrEmpty(ironAppKey))
			{
				SetId("YOUR_IRONSOURCE_APP_KEY");
			}
			// The app key must be set before init; the three ad units named here are the only ones
			// this script uses.
			IronSource.Agent.init(ironAppKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER);
			IronSource.Agent.validateIntegration();
		}
	}
	public void SetId(string _ironAppKey)
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_IRON_APP_KEY " + _ironAppKey);
		}
		ironAppKey = _ironAppKey;
	}

	/// <summary>
	/// SDK events are static and are subscribed in every OnEnable; nothing shown unsubscribes, so
	/// disabling and re-enabling the object would add the handlers twice.
	/// </summary>
	void OnEnable()
	{
		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
		IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
		IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
		IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
		IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
		IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
	}

	//Load and show inter
	public void LoadInterstitial()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_LOAD_INTERS_IRON");
		}
		// Cleared before the request; InterstitialAdReadyEvent sets it back when the SDK reports a
		// ready ad.
		isLoadedInterstitial = false;
		IronSource.Agent.loadInterstitial();
	}
	public void ShowInterstitial()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_SHOW_INTERS_IRON");
		}
		if (isLoadedInterstitial)
		{
			IronSource.Agent.showInterstitial();
			// Reset after showing because each loaded interstitial can be shown once.
			isLoadedInterstitial = false;
		}
		else
		{
			LoadInterstitial();
		}
	}
	/************* Interstitial AdInfo Delegates *************/
	// Invoked when the interstitial ad failed to load.
	void InterstitialAdLoadFailedEvent(IronSourceError error)
	{
	}

	// Invoked when the Interstitial Ad Unit has opened, and user left the application screen.
	// This is the impression indication. 
	void InterstitialAdShowSucceededEvent()
	{
	}

	// Invoked when the ad failed to show.
	// @param description - string - contains information about the failure.
	void InterstitialAdShowFailedEvent(IronSourceError error)
	{
	}

	// Invoked when end user clicked on the interstitial ad
	void InterstitialAdClickedEvent()
	{
	}

	// Invoked when the interstitial ad closed and the user goes back to the application screen.
	void InterstitialAdClosedEvent()
	{
		// Reloads before telling the controller, so the next ad is already loading when the game
		// resumes.
		LoadInterstitial();
		AdsController.instance._OnInterstitialClosed();
	}
	void InterstitialAdReadyEvent()
	{
		isLoadedInterstitial = true;
		AdsController.instance._OnInterstitialLoaded();
	}

	void InterstitialAdOpenedEvent()
	{
		AdsController.instance._OnInterstitialOpenning();
	}
	//Show banner
	public void ShowBanner()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_LOAD_BANNER_IRON");
		}
		// Loading alone does not display; BannerAdLoadedEvent decides whether to display or hide.
		IronSource.Agent.loadBanner(IronSourceBannerSize.SMART_BANNER, IronSourceBannerPosition.BOTTOM);
	}
	
	public void HideBanner()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_HIDE_BANNER_IRON");
		}
		IronSource.Agent.hideBanner();
	}	
	
	void BannerAdLoadedEvent()
	{
		// If the game hid banners while this one loaded, it is hidden rather than displayed.
		if (AdsController.instance.isShowBanner)
		{
			AdsController.instance.isShowBannerIron = true;
			IronSource.Agent.displayBanner();
			if (isLog)
			{
				Debug.Log("GARSADEX_SHOW_BANNER");
			}
		}
		else
		{
			IronSource.Agent.hideBanner();
			Debug.Log("GARSADEX_HIDE_BANNER");
		}
	}
	void BannerAdLoadFailedEvent(IronSourceError error)
	{
		AdsController.instance.isShowBannerIron = false;
		AdsController.instance._OnBannerLoadFailed();
	}
	void BannerAdClickedEvent()
	{
	}	
	void BannerAdScreenPresentedEvent()
	{
	}
	void BannerAdScreenDismissedEvent()
	{
	}
	void BannerAdLeftApplicationEvent()
	{
	}

	//Show rewarded videos
	internal void ShowRewardedVideo()
	{
		// When no video is available, only a log is written and the game gets no rewarded event.
		if (IronSource.Agent.isRewardedVideoAvailable())
		{
			if (isLog)
			{
				Debug.Log("GARSADEX_SHOW_REWARDED_IRON");
			}
			IronSource.Agent.showRewardedVideo();
		}
		else
		{
			Debug.Log("GARSADEX_FAIL_REWARDED_IRON");
		}
	}

	//Rewarded videos
	void RewardedVideoAdOpenedEvent()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_OPEN_REWARDED_IRON");
		}
	}

	//Invoked when the Rewarded Video ad view has closed.
	//Your activity will now regain its focus.
	void RewardedVideoAdClosedEvent()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_SHOW_CLOSE_REWARDED_IRON");
		}
		AdsController.instance._OnRewardedVideoClosed();
	}

	//Invoked when there is a change in the ad availability status.
	//@param - available - value will change to true when rewarded videos are available. 
	//You can then show the video by calling showRewardedVideo().
	//Value will change to false when no videos are available.
	void RewardedVideoAvailabilityChangedEvent(bool available)
	{
	}

	//Invoked when the video ad starts playing.
	void RewardedVideoAdStartedEvent()
	{
	}

	//Invoked when the video ad finishes playing.
	void RewardedVideoAdEndedEvent()
	{
		Debug.Log("GARSADEX_SHOW_END_REWARDED_IRON");
	}


	//Invoked when the user completed the video and should be rewarded.
	//@param - placement - as set in the server side configurations.
	//You can define the reward logic accoriding to the placement name.
	void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		// Runs when the user earned the reward, separate from the close event that follows.
		Debug.Log("GARSADEX_COMPLETED_REWARDED_IRON");
		AdsController.instance._OnRewardedVideoComplete();
	}

	//Invoked when it to show a rewarded video ad has failed.
	//@param - description - string - contains information about the failure.
	void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
		Debug.Log("GARSADEX_SHOW_FAIL_REWARDED_IRON");
		AdsController.instance._OnRewardedVideoFailed();
	}

	public bool IsLoaded()
	{
		return IronSource.Agent.isRewardedVideoAvailable();		
	}

}
