// Stand-in for the Google Mobile Ads SDK: ads always fill, loads on the next frame; no network.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();

		private AdSize()
		{
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class InterstitialAd
	{
		// Never raised: the stand-in never sends the user out of the app.
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId)
		{
		}

		// The ad arrives on the next frame, as a real load finishes later.
		public void LoadAd(AdRequest request)
		{
			UnityEngine.EngineHost.Later(() =>
			{
				if (!destroyed)
				{
					loaded = true;
					OnAdLoaded?.Invoke(this, EventArgs.Empty);
				}
			});
		}

		public void Show()
		{
			if (destroyed || !loaded)
			{
				return;
			}
			// Cleared first so a handler may load again from inside these events.
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			// A handler above may have destroyed this ad.
			if (!destroyed)
			{
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}

	public class BannerView
	{
		// Never raised: the stand-in always fills and nobody taps it.
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;

		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			UnityEngine.EngineHost.Later(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
		}

		// Nothing is drawn, so showing, hiding and destroying do nothing.
		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void Destroy()
		{
		}
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		// Never raised: the stand-in always fills.
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		private bool loaded;

		private RewardBasedVideoAd()
		{
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			UnityEngine.EngineHost.Later(() =>
			{
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				return;
			}
			// Cleared first so a handler may load again from inside these events.
			loaded = false;
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
