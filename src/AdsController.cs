/*
 * Routes banner and interstitial requests to one ad network chosen by _modeId, with modes 0 Admob,
 * 1 FAN plus Admob, 2 AdX and 3 IronSource. The network scripts call back into its underscore
 * methods, which update the shared flags and raise static events for game code. Flags such as
 * isShowBanner and the per-network banner flags are shared with the network scripts, which read
 * and set them. Rewarded video goes to Unity Ads whatever the mode. SetModeActive should be called
 * before any load or show, or mode 0 is used.
 */
using UnityEngine;
using System;
public class AdsController : MonoBehaviour {
	/// <summary>
	/// Game code subscribes to the static events below to react to ad outcomes.
	/// </summary>
	public delegate void InterstitialEvent();
	public delegate void RewardedEvent();
	public static event RewardedEvent OnRewardedVideoFailed;
	public static event RewardedEvent OnRewardedVideoClosed;
	public static event RewardedEvent OnRewardedVideoComplete;
	public static event InterstitialEvent OnInterstitialOpening;
	public static event InterstitialEvent OnInterstitialClosed;
	public static event InterstitialEvent OnInterstitialLeftApplication;

	public static AdsController instance;
	/// <summary>
	/// isShowBanner records what the game asked for; the per-network flags record which network
	/// actually displayed, and are set by that network's load handler.
	/// </summary>
	internal bool isShowBanner;
	internal bool isShowBannerAdmob;
	internal bool isShowBannerFAN;
	internal bool isShowBannerAdx;
	internal bool isShowBannerIron;
	internal bool isShowInterstitial;
	internal bool isLoadedInterstitial;
	internal bool isClickedAds;
	/// <summary>
	/// Defaults to 0; a value outside 0 to 3 makes ShowBanner, LoadInterstitial and
	/// ShowInterstitial do nothing.
	/// </summary>
	int _modeId;
	public static bool isLog = true;
	public static int rewardedRevealStep = 2;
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
			// Logging is switched on here regardless of the field's earlier value.
			isLog = true;
		}
	}

	internal void SetModeActive(int _modeActive)
	{
		_modeId = _modeActive;
		if (isLog)
		{
			Debug.Log("AAAA modeAdsmeidation=" + _modeId);
		}
	}

	internal void ShowBanner()
	{
		if (isLog)
		{
			Debug.Log("AAAA call show banner " + _modeId);
		}
		// All network flags are reset, and the network whose banner loads sets its own flag again.
		isShowBannerAdmob = false;
		isShowBannerFAN = false;
		isShowBannerAdx = false;
		isShowBannerIron = false;
		isShowBanner = true;
		if (_modeId == 0)
		{
			// Admob
			if (isLog)
			{
				Debug.Log("AAAA load only Admob");
			}
			AdsAdmobScript.instance.ShowBanner();
		}
		else if (_modeId == 1)
		{
			// Admob + FAN
			if (isLog)
			{
				Debug.Log("AAAA load Admob + FAN");
			}
			// Mode 1 requests a banner from both networks, and their load handlers decide which
			// one is shown.
			AdsFANScript.instance.ShowBanner();
			AdsAdmobScript.instance.ShowBanner();
		}
		else if (_modeId == 2)
		{
			// AdX
			if (isLog)
			{
				Debug.Log("AAAA load AdX");
			}
			AdsAdxScript.instance.ShowBanner();
		}
		else if (_modeId == 3)
		{
			// Iron
			if (isLog)
			{
				Debug.Log("AAAA load Iron");
			}
			AdsIronSourceScript.instance.ShowBanner();
		}
	}
	internal void HideBanner()
	{
		if (isLog)
		{
			Debug.Log("AAAA call hide banner " + _modeId);
		}
		isShowBanner = false;
		// Only the first set flag in the order FAN, Admob, AdX, IronSource is hidden; normally
		// only one is set after ShowBanner.
		if (isShowBannerFAN)
		{			
			AdsFANScript.instance.HideBanner();
		}
		else if (isShowBannerAdmob)
		{			
			AdsAdmobScript.instance.HideBanner();			
		}
		else if (isShowBannerAdx)
		{
			AdsAdxScript.instance.HideBanner();			
		}
		else if (isShowBannerIron)
		{
			AdsIronSourceScript.instance.HideBanner();
		}
	}
	internal void _OnBannerLoadFailed()
	{

	}

	internal void _OnBannerClicked()
	{
		isClickedAds = true;
	}

	/// <summary>
	/// When isShowNow is true, the next _OnInterstitialLoaded shows an ad straight away.
	/// </summary>
	internal void LoadInterstitial(bool isShowNow = false)
	{
		Debug.Log("LoadInterstitial");
		isClickedAds = false;
		isShowInterstitial = isShowNow;
		if (isLog)
		{
			Debug.Log("AAAA call load inter " + _modeId);
		}
		if (_modeId == 0)
		{
			AdsAdmobScript.instance.LoadInterstitial();
		}
		else if (_modeId == 1)
		{
			// Mode 1 reloads only a network whose ad isn't already ready, so a loaded ad is kept.
			if (!AdsFANScript.instance.isLoadedInterstitial)
			{
				AdsFANScript.instance.LoadInterstitial();
				if (isLog)
				{
					Debug.Log("AAAA load inter FAN");
				}
			}
			if (!AdsAdmobScript.instance.isLoadedInterstitial)
			{
				AdsAdmobScript.instance.LoadInterstitial();
				if (isLog)
				{
					Debug.Log("AAAA load inter Admob");
				}
			}
		}
		else if (_modeId == 2)
		{
			AdsAdxScript.instance.LoadInterstitial();
			if (isLog)
			{
				Debug.Log("AAAA load inter Adx");
			}
		}
		else if (_modeId == 3)
		{
			AdsIronSourceScript.instance.LoadInterstitial();
			if (isLog)
			{
				Debug.Log("AAAA load inter iron");
			}
		}
	}

	internal void ShowInterstitial()
	{
		if (isLog)
		{
			Debug.Log("AAAA Show inter ");
		}
		// Any network's load event sets this flag; if it is unset, a load starts with isShowNow
		// false and nothing is shown on this call.
		if (isLoadedInterstitial)
		{
			isLoadedInterstitial = false;
			if (_modeId == 0)
			{
				AdsAdmobScript.instance.ShowInterstitial();
			}
			else if (_modeId == 1)
			{
				// FAN goes first; if FAN has no ad, one is requested and Admob is tried; if
				// neither is ready, both end up loading and nothing shows.
				if (AdsFANScript.instance.isLoadedInterstitial)
				{
					AdsFANScript.instance.ShowInterstitial();
					return;
				}
				AdsFANScript.instance.LoadInterstitial();
				if (AdsAdmobScript.instance.isLoadedInterstitial)
				{
					AdsAdmobScript.instance.ShowInterstitial();
					return;
				}
				AdsAdmobScript.instance.LoadInterstitial();
			}
			else if (_modeId == 2)
			{
				// AdsAdxScript.ShowInterstitial reloads by itself when its own ad isn't ready.
				AdsAdxScript.instance.ShowInterstitial();
			}else if (_modeId == 3)
			{
				// Unlike the other modes, IronSource is not reloaded here when it isn't ready;
				// this branch only logs.
				if (AdsIronSourceScript.instance.isLoadedInterstitial)
				{
					if (isLog)
					{
						Debug.Log("AAAA Inter ironsrouce is ready!");
					}
                    AdsIronSourceScript.instance.ShowInterstitial();
                }
				else
				{
					if (isLog)
					{
						Debug.Log("AAAA Inter ironsrouce is not ready!");
					}
				}
			}

		}
		else
		{
			LoadInterstitial();
		}
	}

	internal void _OnInterstitialLoadFailed()
	{		
		// A load failure sets the same viewed flag as an opened or closed interstitial.
		BeginScenceController.isViewedAds = true;
	}

	internal void _OnInterstitialLoaded()
	{
		isLoadedInterstitial = true;
		Debug.Log("AAAAAAA_Loaded");
		// Both flags are cleared before showing, so that in mode 1 a second network's later load
		// event doesn't show another ad. For example, if Admob loads first while FAN is still
		// loading, Admob is shown and FAN's load finds isShowInterstitial false.
		if (isShowInterstitial)
		{
			isLoadedInterstitial = false;
			isShowInterstitial = false;
			// One interstitial is shown, from the mode's network; in mode 1 FAN goes before Admob.
			if (_modeId == 1 && AdsFANScript.instance.isLoadedInterstitial)
			{
				AdsFANScript.instance.ShowInterstitial();
			}
			else if ((_modeId == 0 || _modeId == 1) && AdsAdmobScript.instance.isLoadedInterstitial)
			{
				AdsAdmobScript.instance.ShowInterstitial();
			}
			else if (_modeId == 2 && AdsAdxScript.instance.isLoadedInterstitial)
			{
				AdsAdxScript.instance.ShowInterstitial();
			}
			else if (_modeId == 3 && AdsIronSourceScript.instance.isLoadedInterstitial)
			{
				AdsIronSourceScript.instance.ShowInterstitial();
			}
		}
	}

	internal void _OnInterstitialClosed()
	{
		BeginScenceController.isViewedAds = true;
		OnInterstitialClosed();
	}

	internal void _OnInterstitialOpenning()
	{
		BeginScenceController.isViewedAds = true;
		OnInterstitialOpening();
		int random = UnityEngine.Random.Range(0, 101);
	}
	internal void _OnInterstitialLeftApplication()
	{
		OnInterstitialLeftApplication();
	}
	internal void _OnInterstitialClicked()
	{
		isClickedAds = true;
		Debug.Log("Clicked");		
	}
	/// <summary>
	/// The mode has no effect here; rewarded video always goes through Unity Ads.
	/// </summary>
	internal void ShowRewardVideo()
	{
		AdsUnityScript.instance.ShowRewardedVideoAds();
	}

	internal void _OnRewardedVideoFailed()
	{
		OnRewardedVideoFailed();
	}

	internal void _OnRewardedVideoClosed()
	{
		OnRewardedVideoClosed();
	}

	internal void _OnRewardedVideoComplete()
	{
		OnRewardedVideoComplete();
	}

	/// <summary>
	/// Reports only Unity Ads readiness, matching ShowRewardVideo.
	/// </summary>
	public bool IsLoaded()
	{
		return AdsUnityScript.instance.IsUnityRewardAdsReady();
	}
}
