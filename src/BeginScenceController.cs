/*
 * Starts two server requests in Start and reads each reply as JSON, acting only when its "return"
 * field is true. The mode is passed to AdsController; the rate is kept for GetCurrentAdsRate,
 * which gives 0 until one arrives.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Asks the server at start for the ad network mode, handed to AdsController, and for the ads rate.
/// </summary>
public class BeginScenceController : MonoBehaviour
{
    public static BeginScenceController _instance;
    public static bool isViewedAds = false;
    int _adsRate;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // The two requests run as separate coroutines, so their replies may come in either order.
        StartCoroutine(HTTPControllerScript.GetAdsConfig((string result) =>
        {
            JSONNode _result = string.IsNullOrEmpty(result) ? null : JSON.Parse(result);
            if (_result != null && _result["return"].AsBool)
            {
                AdsController.instance.SetModeActive(_result["mode"].AsInt);
            }
        }));
        StartCoroutine(HTTPControllerScript.GetAdsRate((string result) =>
        {
            JSONNode _result = string.IsNullOrEmpty(result) ? null : JSON.Parse(result);
            if (_result != null && _result["return"].AsBool)
            {
                _adsRate = _result["rate"].AsInt;
            }
        }));
    }

    public int GetCurrentAdsRate()
    {
        return _adsRate;
    }
}
