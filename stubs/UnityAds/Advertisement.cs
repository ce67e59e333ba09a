// Stand-in for the Unity Ads SDK: ads are always ready and always finish; no network.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			isInitialized = true;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(ShowOptions options)
		{
			if (IsReady())
			{
				options?.resultCallback?.Invoke(ShowResult.Finished);
			}
		}
	}
}
