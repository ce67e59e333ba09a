/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded-video objects for the AdX network
 * and forwards their events to AdsController.instance. Awake keeps one persistent instance, starts
 * a rewarded load and fills in default unit ids. An interstitial is created by LoadInterstitial,
 * marked ready by its load event, shown by ShowInterstitial, and reloaded when it closes.
 * ShowBanner rebuilds the banner view, and the load handler then shows or hides it using the
 * controller's banner flags. All three loaders share the request field.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;
public class AdsAdxScript : MonoBehaviour
{
	/// <summary>
	/// Set once by the first Awake; AdsController reaches this network only through it.
	/// </summary>
	public static AdsAdxScript instance;
	private string idBanner = string.Empty;
	private string idInterstitial = string.Empty;
	InterstitialAd interstitialAdView;
	BannerView bannerAdView;
	[HideInInspector]
	public RewardBasedVideoAd _rewardedAds;
	/// <summary>
	/// Each load builds a fresh request into this field, so it only ever holds the most recent one.
	/// </summary>
	AdRequest request;
	bool isLog;
	/// <summary>
	/// True only from interstitial_AdLoaded until the next Show or Load; AdsController checks it in
	/// mode 2 before showing.
	/// </summary>
	internal bool isLoadedInterstitial;
	string idRewared = string.Empty;


	void Awake()
	{
		// A second copy destroys itself at once, so only the first object persists and keeps its
		// ad-event subscriptions.
		if (instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
			// Copied once, so later changes to AdsController.isLog have no effect here.
			isLog = AdsController.isLog;
			idRewared = "YOUR_ADX_REWARDED_UNIT_ID";
			// The rewarded load runs before the default ids are set, because it uses only
			// idRewared.
			LoadRewardedVideo();
			// The defaults apply only if SetId has not already filled both ids.
			if (string.IsNullOrEmpty(idBanner) || string.IsNullOrEmpty(idInterstitial))
			{
				SetId("YOUR_ADX_BANNER_UNIT_ID", "YOUR_ADX_INTERSTITIAL_UNIT_ID");
			}
		}
	}
	void OnApplicationQuit()
	{
		// Only the interstitial and banner views are destroyed; the shared rewarded object is left
		// alone.
		if (interstitialAdView != null)
		{
			interstitialAdView.Destroy();
		}
		if (bannerAdView != null)
		{
			bannerAdView.Destroy();
		}
	}

	/// <summary>
	/// The ids are read when LoadInterstitial or ShowBanner runs, so SetId has to come before those
	/// calls to take effect.
	/// </summary>
	public void SetId(string _banner, string _inters)
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_BANNERID_" + _banner + "_INTERS_" + _inters);
		}
		idBanner = _banner;
		idInterstitial = _inters;
	}

	public void LoadInterstitial()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_LOAD_INTERS_ADX" + idInterstitial);
		}
		// Cleared first so that a Show during the new load starts another load instead of showing
		// the destroyed ad.
		isLoadedInterstitial = false;
		if (interstitialAdView != null)
		{
			interstitialAdView.Destroy();
		}
		// A new ad object per load means the four handlers are attached once per object and never
		// stack.
		interstitialAdView = new InterstitialAd(idInterstitial);
		interstitialAdView.OnAdLoaded += interstitial_AdLoaded;
		interstitialAdView.OnAdClosed += interstitial_AdClosed;
		interstitialAdView.OnAdOpening += interstitial_OnAdOpening;
		interstitialAdView.OnAdLeavingApplication += interstitial_AdLeaving;
		request = new AdRequest.Builder().Build();
		interstitialAdView.LoadAd(request);
	}
	public void ShowInterstitial()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_SHOW_INTERS_ADX_" + idInterstitial);
		}
		// If no ad is ready, this only starts a load; the later load event tells the controller,
		// which decides whether to show.
		if (isLoadedInterstitial)
		{
			interstitialAdView.Show();
			// Cleared so a repeated call can't show the same ad twice; the next ad comes from the
			// reload on close.
			isLoadedInterstitial = false;
		}
		else
		{
			LoadInterstitial();
		}
	}
	void interstitial_OnAdOpening(object sender, System.EventArgs e)
	{
		AdsController.instance._OnInterstitialOpenning();
	}
	void interstitial_AdClosed(object sender, System.EventArgs e)
	{
		// The next interstitial is requested before the controller hears of the close.
		LoadInterstitial();
		AdsController.instance._OnInterstitialClosed();
	}
	void interstitial_AdLoaded(object sender, System.EventArgs e)
	{
		// The flag has to be set before the controller call, because in mode 2
		// _OnInterstitialLoaded checks this flag to show at once.
		isLoadedInterstitial = true;
		AdsController.instance._OnInterstitialLoaded();
	}
	void interstitial_AdLeaving(object sender, System.EventArgs e)
	{
		AdsController.instance._OnInterstitialLeftApplication();
	}

	public void ShowBanner()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_SHOW_BANNER_ADX_" + idBanner);
		}
		if (bannerAdView != null)
		{
			bannerAdView.Destroy();
		}
		bannerAdView = new BannerView(idBanner, AdSize.SmartBanner, AdPosition.Bottom);
		request = new AdRequest.Builder().Build();
		// This log line ignores isLog.
		Debug.Log(idBanner + " GARSADEX_BANNER");
		bannerAdView.OnAdLoaded += bannerAdView_OnAdLoaded;
		bannerAdView.OnAdFailedToLoad += bannerAdView_OnAdFailedToLoad;
		bannerAdView.OnAdOpening += bannerAdView_OnAdOpening;
		bannerAdView.LoadAd(request);
	}
	public void HideBanner()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_HIDE_BANNER_ADX");
		}
		if (bannerAdView != null)
		{
			// The flag is cleared only when a view exists; AdsController.HideBanner uses it to
			// pick which network to hide.
			AdsController.instance.isShowBannerAdx = false;
			bannerAdView.Hide();
		}
	}
	void bannerAdView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		// A failed load leaves no AdX banner on screen, so the controller's flag is cleared.
		AdsController.instance.isShowBannerAdx = false;
		AdsController.instance._OnBannerLoadFailed();
	}
	void bannerAdView_OnAdLoaded(object sender, System.EventArgs args)
	{
		// The load can finish after HideBanner, so isShowBanner decides between showing and
		// hiding; the banner also stays unshown while the FAN flag is set.
		if (AdsController.instance.isShowBanner)
		{
			if (!AdsController.instance.isShowBannerFAN)
			{
				AdsController.instance.isShowBannerAdx = true;
				bannerAdView.Show();
			}
		}
		else
		{
			bannerAdView.Hide();
		}
	}
	void bannerAdView_OnAdOpening(object sender, System.EventArgs e)
	{

	}
	private void LoadRewardedVideo()
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_REWARDED_" + idRewared);
		}
		// RewardBasedVideoAd.Instance is one shared object, so handlers are attached only on the
		// first call; repeated reloads do not add them again.
		if (_rewardedAds == null)
		{
			_rewardedAds = RewardBasedVideoAd.Instance;
			_rewardedAds.OnAdRewarded += _rewardedAds_OnAdRewarded;
			_rewardedAds.OnAdLoaded += _rewardedAds_OnAdLoaded;
			_rewardedAds.OnAdFailedToLoad += _rewardedAds_OnAdFailedToLoad;
			// Closing reports to the controller as closed even after a reward, which arrives
			// separately through OnAdRewarded.
			_rewardedAds.OnAdClosed += _rewardedAds_OnAdRewardNotComplete;
		}
		request = new AdRequest.Builder().Build();
		_rewardedAds.LoadAd(request, idRewared);
	}
	void _rewardedAds_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_REWARDED_FAIL_TO_LOAD_ADX");
		}
		AdsController.instance._OnRewardedVideoFailed();
	}

	void _rewardedAds_OnAdLoaded(object sender, System.EventArgs e)
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_REWARDED_LOADED_ADX");
		}
	}

	void _rewardedAds_OnAdRewarded(object sender, Reward e)
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_REWARDED_COMPLETE_ADX");
		}
		AdsController.instance._OnRewardedVideoComplete();
	}

	void _rewardedAds_OnAdRewardNotComplete(object sender, System.EventArgs e)
	{
		if (isLog)
		{
			Debug.Log("GARSADEX_REWARDED_NOT_COMPLETE_ADX");
		}
		AdsController.instance._OnRewardedVideoClosed();
	}

	internal void ShowRewardedVideo()
	{
		// When no video is ready, this only reloads; the caller hears back through the failed-load
		// event, or not at all if the load succeeds.
		if (_rewardedAds.IsLoaded())
		{
			if (isLog)
			{
				Debug.Log("GARSADEX_REWARDED_SHOW_ADX");
			}
			_rewardedAds.Show();
		}
		else
		{
			if (isLog)
			{
				Debug.Log("GARSADEX_REWARDED_RELOAD_ADX");
			}
			LoadRewardedVideo();
		}
	}
}
