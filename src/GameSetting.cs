/// <summary>
/// Holds compile-time constants: ad unit identifiers and an app key for the ad networks, and the
/// score server's base address with the game and mode ids that HTTPControllerScript.SetUrl copies
/// into its request fields.
/// </summary>
public class GameSetting {
	public const string idAdmobBanner = "YOUR_ADMOB_BANNER_ID";
	public const string idAdmobInterstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
	public const string idAdmobRewarded = "YOUR_ADMOB_REWARDED_ID";

	public const string idFANBanner = "YOUR_FAN_BANNER_ID";
	public const string idFANInterstitial = "YOUR_FAN_INTERSTITIAL_ID";

	public const string idAdxBanner = "YOUR_ADX_BANNER_ID";
	public const string idAdxInterstitial = "YOUR_ADX_INTERSTITIAL_ID";
	public const string idAdxRewarded = "YOUR_ADX_REWARDED_ID";

	public const string ironAppKey = "YOUR_IRONSOURCE_APP_KEY";

	public const string _urlServer = "http://gameserver.example";
	public const string _gameIDServer = "20";
	public const string _modeIDServer = "22";
}
