/*
 * Keeps one persistent instance alive across scenes and uses it to set up the app at launch, to
 * gate ads and the rate popup, and to reach the score server. Awake runs StartService before Start
 * counts launches. StartService turns logging off, keeps the screen awake, sets the request base
 * address, and loads the ad and rate-popup flags from prefs. It also activates the Facebook SDK
 * one second later and again on every resume. The ad flags and rate-popup countdown live both in
 * fields and in PlayerPrefs, and each change is written back at once so later launches resume it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using SimpleJSON;

public class BaseService : MonoBehaviour {
	public static BaseService _instance = null;
	public delegate void BaseServiceAction();
	public static event BaseServiceAction OnCompletedRewardVideo;
	public GameObject _loadingAds;
	public static bool isCheckedUpdate = false;
	public static bool isFirstTimePlayGame = false;
	public static bool isWatchingVideo = false;
	bool isShowCrossAds = false;
	string _tempStr = "";
	internal Dictionary<string, Texture2D> _listTexture2D = new Dictionary<string, Texture2D> ();
	int highScore;
	internal int _count_Show_Rate = 0; 
	internal bool _isShowRate = false; 
	internal bool isHaveAds = true; 
	internal string _dataMoreGame = "";
	internal int _numberItemMoreGame ;

	[HideInInspector]
	public int timeLoginGame;

	static int modeID = 0;

	void Awake(){
		// A second copy, such as one from reloading the scene that holds this object, is destroyed
		// at once, so only the first instance sets up services and subscribes to the ad events.
		if (_instance) {
			DestroyImmediate (this.gameObject);
		} else {
			DontDestroyOnLoad (this.gameObject);
			_instance = this;
			StartService();
			//init ad listener
			AdsController.OnInterstitialOpening += DoNothing;
			AdsController.OnInterstitialClosed += DoNothing;
			AdsController.OnInterstitialLeftApplication += DoNothing;
			AdsController.OnRewardedVideoFailed += DoNothing;
			AdsController.OnRewardedVideoClosed += DoNothing;
			AdsController.OnRewardedVideoComplete += DoNothing;
		}
	}
	void Start(){
		// The first launch stores 0 and leaves the field at 0; each later launch adds one, so the
		// third launch reads 1 and stores 2.
		if (!PlayerPrefs.HasKey ("timeLoginGame")) {
			PlayerPrefs.SetInt ("timeLoginGame", 0);
		} else {
			timeLoginGame = PlayerPrefs.GetInt ("timeLoginGame");
			timeLoginGame += 1;
			PlayerPrefs.SetInt ("timeLoginGame", timeLoginGame);
		}
	}
	//--------------logic

	void StartService(){
		
		NoLog ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		HTTPControllerScript.SetUrl ();
		// A missing key means first play: the key is written so this branch runs only once, and
		// ads stay on.
		if (!PlayerPrefs.HasKey ("IS_FIRST_PLAY")) {
			isFirstTimePlayGame = true;
			isHaveAds = true;
			PlayerPrefsController.SetStringData ("IS_FIRST_PLAY", "false");
		} else if (PlayerPrefs.HasKey ("RemoveAds") || PlayerPrefs.HasKey ("Premium")) {
			isHaveAds = bool.Parse(PlayerPrefsController.GetStringData ("IS_HAVE_ADS", "false"));
		} else {
			isHaveAds = bool.Parse(PlayerPrefsController.GetStringData ("IS_HAVE_ADS", "true"));
		}
		_isShowRate = bool.Parse(PlayerPrefsController.GetStringData ("IS_SHOW_RATE_POPUP", "true"));
		// The countdown defaults to 5 and is counted down by isShowRatePopup.
		_count_Show_Rate = int.Parse(PlayerPrefsController.GetStringData ("COUNT_TIME_SHOW_RATE_POPUP", "5"));
		//--------------
		Invoke ("ActiveFB", 1);
		if (isFirstTimePlayGame){
			CheckDataDeleted();
		}
		CrossAdsController.Load ();
	}

	void NoLog(){
		Debug.unityLogger.logEnabled = false;
	}

	public void ShowCrossAds(){
		// The flag makes this run at most once per instance, however often it is called; the
		// banner request follows even when no cross ad was available.
		if (!isShowCrossAds) {
			if (CrossAdsController.isHaveAds ()) {
				CrossAdsController.Show ();
			}
			isShowCrossAds = true;
			ShowAds (true, true);
		}
	}
	void OnApplicationPause(bool pauseStatus){
		// Only a resume (pauseStatus false) activates the app again, so each return to the
		// foreground is reported.
		if (!pauseStatus) {
			ActiveFB ();
		}
	}

	void ActiveFB(){
		if (FB.IsInitialized) {
			FB.ActivateApp ();
		} else {
			// When the SDK is not ready yet, activation waits for the Init callback instead of
			// calling into an uninitialised SDK.
			FB.Init (delegate () {
				FB.ActivateApp ();
			});
		}
	}

	void DoNothing(){
	}
	// ----------------------
	void LoadBannerExit(){
		// The whole reply is kept in _dataMoreGame before parsing, even when empty or when return
		// is false.
		StartCoroutine(HTTPControllerScript.GetListBanner((string result) => {
			_dataMoreGame = result;
			if (!string.IsNullOrEmpty(result)){
				JSONNode _result = JSON.Parse(_dataMoreGame);
				if (_result["return"].AsBool){
					JSONArray dataServer = _result ["data"].AsArray;
					_numberItemMoreGame = 0;
					for (int i = 0; i < dataServer.Count; i++) {
						// At most three entries start downloads, and the loop keeps going over the
						// rest without doing anything.
						if (_numberItemMoreGame < 3){
							_tempStr = dataServer[i]["id"].Value;
							// A literal "null" link ends the whole loop rather than skipping the
							// entry, so later entries are never looked at.
							if (dataServer[i]["iconadv"].Value.Equals("null"))
								break;
							if (dataServer[i]["imageadv"].Value.Equals("null"))
								break;
							// An entry counts only with a non-empty id and a non-empty linkandroid
							// field, and each one starts two downloads, its icon and its banner.
							if (!string.IsNullOrEmpty(_tempStr) && isValid(dataServer[i])){
								StartCoroutine(LoadIconBanner (_tempStr, true, dataServer[i]["iconadv"].Value));
								StartCoroutine(LoadIconBanner (_tempStr, false, dataServer[i]["imageadv"].Value));
								_numberItemMoreGame++;
							}
						}
					}
				}
			}
		}));
	}
	bool isValid(JSONNode _node){
		string _data = "";
		_data = _node["linkandroid"].Value;
		if (string.IsNullOrEmpty(_data)){
			return false;
		}
		return true;
	}

	IEnumerator LoadIconBanner(string _idGame, bool isIcon, string _link){
		string _dataPNG = isIcon ? "icon" + _idGame : "banner" + _idGame;
		string _dataPath = Application.persistentDataPath + "/" + _dataPNG + ".png";
		// The id comes from the server, so the built path is resolved first; an id such as
		// "/../../x" gives "icon/../../x.png", which lands outside the folder and is dropped.
		if (!IsInsideDataPath (_dataPath)) {
			yield break;
		}
		if (!FileController.isHaveImg (_dataPath)) {
			// The 2 by 2 size is only a starting size, since LoadImage resizes the texture to the
			// downloaded image.
			Texture2D _tempTexture = new Texture2D(2, 2, TextureFormat.ARGB4444, false);
			WWW www = new WWW (_link);
			yield return www;
			if (string.IsNullOrEmpty (www.error) && _tempTexture.LoadImage (www.bytes)) {
				FileController.SaveTextureToFile (_tempTexture, _dataPath);
			}
			www.Dispose ();
			// The texture is destroyed after saving, so the image stays only on disk and must be
			// read back with FileController.
			Destroy (_tempTexture);
		}
	}

	bool IsInsideDataPath(string _path){
		// The trailing separator stops a sibling folder whose name starts with the same text from
		// passing the prefix test.
		string _base = Path.GetFullPath (Application.persistentDataPath).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath (_path).StartsWith (_base, System.StringComparison.Ordinal);
	}

	void CheckDataDeleted(){
		Debug.Log ("Checked");
	}


	IEnumerator RecoveryDataDeleted(){
		modeID = int.Parse (GameSetting._modeIDServer);
		// The GameObject name goes as the player name; a null or empty reply stores a guest name
		// with a number from 1000 to 9998.
		yield return StartCoroutine (HTTPControllerScript.getTopScore (highScore, this.name, modeID, (string result) => {
			if (string.IsNullOrEmpty (result)) {
				PlayerPrefsController.SetStringData ("USER_NAME", "Guest" + Random.Range (1000, 9999));
			} else {
				// Drops the first character, then the second-to-last of what remains, keeping the
				// last one; a 10-character reply loses index 0 and then index 7 of the nine left.
				result = result.Remove(0, 1);
				result = result.Remove(result.Length - 2, 1);

				JSONNode _result = JSONNode.Parse (result);
				JSONArray dataServer = _result ["data"].AsArray;
				foreach (JSONNode item in dataServer.Children) {
					// Only the entry flagged as the current player restores the name and best
					// score.
					if (item ["me"].AsBool) {
						string _tempName = item ["name"].Value;
						// Names shorter than 15 characters are stored as they are; longer ones are
						// decrypted and their first 7 characters dropped.
						if (item ["name"].Value.Length < 15) {
							PlayerPrefsController.SetStringData ("USER_NAME", _tempName);
						} else {
							PlayerPrefsController.SetStringData ("USER_NAME", StringCipher.Decrypt (_tempName).Substring (7));
						}
						int _tempScore = item ["score"].AsInt;
						PlayerPrefsController.SetStringData ("BEST_SCORE", _tempScore.ToString ());
					}
				}
			}
		}));

	}
	//==========================================score control
	internal void PopupRateOptions(bool isContinueShowPopup){
		// Continuing restarts the countdown at 5; declining only clears the flag and leaves the
		// stored count as it is.
		if (isContinueShowPopup) {
			_isShowRate = true;
			PlayerPrefsController.SetStringData ("IS_SHOW_RATE_POPUP", "true");
			_count_Show_Rate = 5;
			PlayerPrefsController.SetStringData ("COUNT_TIME_SHOW_RATE_POPUP", _count_Show_Rate.ToString());
		} else {
			_isShowRate = false;
			PlayerPrefsController.SetStringData ("IS_SHOW_RATE_POPUP", "false");
		}
	}
	//==========================================utilities
	internal bool isShowRatePopup(){
		if (_isShowRate) {
			// Each call while enabled lowers and saves the count. From 5, the fifth call returns
			// true, and later calls keep returning true as the count goes negative until
			// PopupRateOptions resets it.
			_count_Show_Rate--;
			PlayerPrefsController.SetStringData ("COUNT_TIME_SHOW_RATE_POPUP", _count_Show_Rate.ToString());
			if (_count_Show_Rate <= 0) {
				return true;
			}
		}
		return false;
	}
	internal void ShowAds(bool isBanner, bool isVisible, bool isShowNow = false){
		Debug.Log (string.Format("BaseService Ads  isbanner:{0} | isShow:{1}", isBanner, isVisible));
		if (isBanner) {
			if (isVisible) {
				// Showing a banner is blocked by the RemoveAds key, but hiding always goes
				// through.
				if (!PlayerPrefs.HasKey ("RemoveAds")) {
					Debug.Log ("Action true");
					AdsController.instance.ShowBanner ();
				}
			}
			if (!isVisible) {
				Debug.Log ("Action true");
				AdsController.instance.HideBanner ();
			}
		} else {
			if (!PlayerPrefs.HasKey ("RemoveAds")) {
				// With isVisible false the interstitial is only loaded, and isShowNow is passed
				// on; with true, a random roll decides whether the loading object appears.
				if (!isVisible) {
					Debug.Log ("Action true");
					AdsController.instance.LoadInterstitial (isShowNow);
				} else {
					// The integer Range leaves out 99999, and the modulo gives a value from 0 to
					// 99. The rate divides 100 with integer division: a rate of 1 gives 50, so 51
					// of the 100 values pass, and a rate of 0 gives 100, so every roll passes.
					int _percent = Random.Range (0, 99999) % 100;
					int _percentConfig = 100 / (1 + BeginScenceController._instance.GetCurrentAdsRate ());
					if (_percent <= _percentConfig) {
						Debug.Log ("Action true");
						_loadingAds.SetActive(true);
					} else {
						Debug.LogFormat ("Action false adsrate: {0} / {1}. Config {2}", _percent, _percentConfig, BeginScenceController._instance.GetCurrentAdsRate ());
					}
				}
			}
		}
	}
	internal void ShowRewardVideo(){
		AdsController.instance.ShowRewardVideo ();
	}

    public static void TakeScreenShot()
    {
		Debug.Log (Application.persistentDataPath);
		// The integer Range leaves out 1250, so the file name ends in a number from 0 to 1249.
		ScreenCapture.CaptureScreenshot (Application.persistentDataPath + "/Screenshot"+Random.Range(0, 1250) + ".png");
	}
	public static void RateMe(){
		// The market scheme opens the store page for this app's own bundle identifier.
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}
    public static void LogEvent(string _name)
    {
    }

}
