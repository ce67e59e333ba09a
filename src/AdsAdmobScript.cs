/*
 * Loads and shows Google Mobile Ads interstitials and banners and reports their events to
 * AdsController. The first instance survives scene loads and later ones remove themselves. An
 * interstitial is loaded again after every close, and asking to show one that has not loaded
 * starts a load instead. Both ads are released on quit.
 */
using UnityEngine;
using GoogleMobileAds.Api;
/// <summary>
/// Admob counterpart of AdsAdxScript on the same SDK, with GameSetting's Admob ids: banners and
/// interstitials, every event forwarded to AdsController.instance.
/// </summary>
public class AdsAdmobScript : MonoBehaviour
{
	public static AdsAdmobScript instance;
	InterstitialAd interstitialAdView;
	BannerView bannerAdView;
	internal bool isLoadedInterstitial;

	void Awake()
	{
		// Implicit bool of a Unity object: a live earlier instance wins and this duplicate's
		// object is destroyed.
		if (instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
		}
	}
	void OnApplicationQuit()
	{
		if (interstitialAdView != null)
		{
			interstitialAdView.Destroy();
		}
		if (bannerAdView != null)
		{
			bannerAdView.Destroy();
		}
	}

	public void LoadInterstitial()
	{
		// Cleared before the old ad is destroyed, so ShowInterstitial loads rather than shows
		// until the new one reports loaded.
		isLoadedInterstitial = false;
		if (interstitialAdView != null)
		{
			interstitialAdView.Destroy();
		}
		interstitialAdView = new InterstitialAd(GameSetting.idAdmobInterstitial);
		interstitialAdView.OnAdLoaded += interstitial_AdLoaded;
		interstitialAdView.OnAdClosed += interstitial_AdClosed;
		interstitialAdView.OnAdOpening += interstitial_OnAdOpening;
		interstitialAdView.OnAdLeavingApplication += interstitial_AdLeaving;
		interstitialAdView.LoadAd(new AdRequest.Builder().Build());
	}
	public void ShowInterstitial()
	{
		if (isLoadedInterstitial)
		{
			interstitialAdView.Show();
			// A shown ad is not shown again; the close handler starts the next load.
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
		LoadInterstitial();
		AdsController.instance._OnInterstitialClosed();
	}
	void interstitial_AdLoaded(object sender, System.EventArgs e)
	{
		isLoadedInterstitial = true;
		AdsController.instance._OnInterstitialLoaded();
	}
	void interstitial_AdLeaving(object sender, System.EventArgs e)
	{
		AdsController.instance._OnInterstitialLeftApplication();
	}

	public void ShowBanner()
	{
		if (bannerAdView != null)
		{
			bannerAdView.Destroy();
		}
		// Each call replaces the banner; whether it appears is decided when it loads.
		bannerAdView = new BannerView(GameSetting.idAdmobBanner, AdSize.SmartBanner, AdPosition.Bottom);
		bannerAdView.OnAdLoaded += bannerAdView_OnAdLoaded;
		bannerAdView.OnAdFailedToLoad += bannerAdView_OnAdFailedToLoad;
		bannerAdView.LoadAd(new AdRequest.Builder().Build());
	}
	public void HideBanner()
	{
		if (bannerAdView != null)
		{
			AdsController.instance.isShowBannerAdmob = false;
			bannerAdView.Hide();
		}
	}
	void bannerAdView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		AdsController.instance.isShowBannerAdmob = false;
		AdsController.instance._OnBannerLoadFailed();
	}
	void bannerAdView_OnAdLoaded(object sender, System.EventArgs args)
	{
		// A banner hidden while it loaded stays hidden, and a FAN banner on show keeps this one off.
		if (AdsController.instance.isShowBanner && !AdsController.instance.isShowBannerFAN)
		{
			AdsController.instance.isShowBannerAdmob = true;
			bannerAdView.Show();
		}
		else
		{
			bannerAdView.Hide();
		}
	}
}
