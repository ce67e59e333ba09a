/*
 * Initializes Unity Ads in Start and plays ads for AdsController's rewarded path from one
 * persistent instance. The show result is mapped to the controller's rewarded callbacks.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsUnityScript : MonoBehaviour {
	public static AdsUnityScript instance;
	// Use this for initialization
	void Start () {
		
		string gameId = "YOUR_UNITY_ADS_GAME_ID";
		if (Advertisement.isSupported)
		{
			// Initialization is skipped when the platform is unsupported or the SDK is already
			// initialized.
			if (!Advertisement.isInitialized)
			{
				Advertisement.Initialize(gameId);				
			}
		}
		Debug.Log("Unity ads intialized " + Advertisement.isInitialized);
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
		}
	}

	internal void ShowRewardedVideoAds()
	{
		var options = new ShowOptions { resultCallback = AdCallbackhanler };
		// When no ad is ready, nothing is shown and no callback fires, so the caller gets no
		// event.
		if (Advertisement.IsReady())
		{
			Advertisement.Show(options);
		}
	}

	internal bool IsUnityRewardAdsReady()
	{

		return Advertisement.IsReady();
	}
	private void AdCallbackhanler(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("finished");
				AdsController.instance._OnRewardedVideoComplete();
				break;
			case ShowResult.Failed:
				Debug.Log("failed");
				AdsController.instance._OnRewardedVideoFailed();
				break;
			// A skip counts as a failure, so the game is told the reward was not earned.
			case ShowResult.Skipped:
				Debug.Log("skipped");
				AdsController.instance._OnRewardedVideoFailed();
				break;
		}
	}
}
