/*
 * Keeps FAN placement ids and an interstitial-ready flag for AdsController as a persistent single
 * instance. Its banner and interstitial methods only log, and LoadInterstitial also clears the
 * flag.
 */
using UnityEngine;

public class AdsFANScript : MonoBehaviour
{
	public static AdsFANScript instance;
	private string idFANBanner = string.Empty;
	private string idFANInterstitial = string.Empty;
	/// <summary>
	/// AdsController reads this flag in mode 1; within this class only LoadInterstitial writes it,
	/// setting it false.
	/// </summary>
	internal bool isLoadedInterstitial;
	bool isLog = true;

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
			// The default placement ids are used only if SetId has not already filled both.
			if (string.IsNullOrEmpty(idFANBanner) || string.IsNullOrEmpty(idFANInterstitial))
			{
				if (isLog)
				{
					Debug.Log("AAAA Ads FAN auto update");
				}
				SetId("YOUR_FAN_BANNER_PLACEMENT_ID", "YOUR_FAN_INTERSTITIAL_PLACEMENT_ID");
			}
		}
	}

	public void SetId(string _banner, string _inters)
	{
		idFANBanner = _banner;
		idFANInterstitial = _inters;
	}
	internal void ShowBanner()
	{
		if (isLog)
		{
			Debug.Log("AAAA Ads FAN Show Banner");
		}
	}
	internal void HideBanner()
	{
		if (isLog)
		{
			Debug.Log("AAAA Ads FAN Hide Banner");
		}
	}

	internal void LoadInterstitial()
	{
		if (isLog)
		{
			Debug.Log("AAAA Ads FAN load inter");
		}
		isLoadedInterstitial = false;
	}

	internal void ShowInterstitial()
	{
		if (isLog)
		{
			Debug.Log("AAAA Ads FAN inter show");
		}
	}

	void OnApplicationQuit()
	{
	}
}
