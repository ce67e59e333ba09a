// Stand-in for the ironSource SDK: ads always fill, loads on the next frame; no network.
using System;

public class IronSource
{
	public static IronSourceAgent Agent { get; } = new IronSourceAgent();

	private IronSource()
	{
	}
}

public class IronSourceAgent
{
	private bool initialized;
	private bool interstitialReady;

	internal IronSourceAgent()
	{
	}

	public void onApplicationPause(bool isPaused)
	{
	}

	public void init(string appKey, params string[] adUnits)
	{
		initialized = true;
	}

	public void validateIntegration()
	{
	}

	// Loads finish on the next frame, as a real load finishes later.
	public void loadInterstitial()
	{
		UnityEngine.EngineHost.Later(() =>
		{
			interstitialReady = true;
			IronSourceEvents.RaiseInterstitialReady();
		});
	}

	public void showInterstitial()
	{
		if (!interstitialReady)
		{
			return;
		}
		// Cleared first so a handler may load again from inside these events.
		interstitialReady = false;
		IronSourceEvents.RaiseInterstitialShown();
	}

	public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
	{
		UnityEngine.EngineHost.Later(IronSourceEvents.RaiseBannerLoaded);
	}

	// Nothing is drawn.
	public void displayBanner()
	{
	}

	public void hideBanner()
	{
	}

	public bool isRewardedVideoAvailable()
	{
		return initialized;
	}

	public void showRewardedVideo()
	{
		if (isRewardedVideoAvailable())
		{
			IronSourceEvents.RaiseRewardedVideoShown(new IronSourcePlacement("DefaultRewardedVideo", "reward", 1));
		}
	}
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
	public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize();

	private IronSourceBannerSize()
	{
	}
}

public enum IronSourceBannerPosition
{
	TOP,
	BOTTOM
}

public class IronSourceError
{
	public IronSourceError(int code, string description)
	{
		Code = code;
		Description = description;
	}

	public int Code { get; }
	public string Description { get; }
}

public class IronSourcePlacement
{
	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
	{
		PlacementName = placementName;
		RewardName = rewardName;
		RewardAmount = rewardAmount;
	}

	public string PlacementName { get; }
	public string RewardName { get; }
	public int RewardAmount { get; }
}

public static class IronSourceEvents
{
	// Never raised: the stand-in always fills, never fails and nobody taps.
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdClickedEvent;
	public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
	public static event Action onBannerAdClickedEvent;
	public static event Action onBannerAdScreenPresentedEvent;
	public static event Action onBannerAdScreenDismissedEvent;
	public static event Action onBannerAdLeftApplicationEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	public static event Action onInterstitialAdReadyEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action onInterstitialAdOpenedEvent;
	public static event Action onInterstitialAdClosedEvent;
	public static event Action onBannerAdLoadedEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;

	internal static void RaiseInterstitialReady()
	{
		onInterstitialAdReadyEvent?.Invoke();
	}

	internal static void RaiseInterstitialShown()
	{
		onInterstitialAdOpenedEvent?.Invoke();
		onInterstitialAdShowSucceededEvent?.Invoke();
		onInterstitialAdClosedEvent?.Invoke();
	}

	internal static void RaiseBannerLoaded()
	{
		onBannerAdLoadedEvent?.Invoke();
	}

	internal static void RaiseRewardedVideoShown(IronSourcePlacement placement)
	{
		onRewardedVideoAdOpenedEvent?.Invoke();
		onRewardedVideoAdStartedEvent?.Invoke();
		onRewardedVideoAdEndedEvent?.Invoke();
		onRewardedVideoAdRewardedEvent?.Invoke(placement);
		onRewardedVideoAdClosedEvent?.Invoke();
	}
}
