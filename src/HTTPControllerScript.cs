using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;

class HTTPControllerScript
{

    public static string urlRequest;
    public static string deviceID;
	public static string gameID, modeID, modeNightID;
	static int _idOS = 0;

    public static void SetUrl()
    {
		if(urlRequest == null || urlRequest == ""){
			urlRequest = GameSetting._urlServer;
			deviceID = SystemInfo.deviceUniqueIdentifier;
			gameID = GameSetting._gameIDServer;
			modeID = GameSetting._modeIDServer;
			#if UNITY_ANDROID
			_idOS = 0;
			#elif UNITY_IPHONE
			_idOS = 1;
			#else
			_idOS = 0;
			#endif
		}
    }
	//======================================SEND TO SERVER
	public static IEnumerator getTopScore(int score, string _name,int localModeID, Action<string> result)
	{
		string url = urlRequest + "/api/services/topscore?deviceid=" + deviceID + "&gameid=" + gameID + "&score="+score+"&name="+WWW.EscapeURL(_name)+"&modeid="+localModeID+"&hash="+StringCipher.GetMd5Hash(score)+"&t="+UnityEngine.Random.value;
		WWW www = new WWW(url);
		yield return www;
		Debug.Log (url);
		if (!string.IsNullOrEmpty(www.error))
		{
			result(null);
		}
		else
		{
			result(www.text);
		}
		www.Dispose();
	}
	///<summary>
	///SubmitScore
	///</summary>
	///<param name = "score">Điểm</param>
	///<param name = "_name">Tên người dùng</param>
	public static IEnumerator SubmitScore(int score, string _name, int localModeID, Action<string> result)
	{
		string _urlSubmit = urlRequest + "/api/services/userscore?deviceid=" + deviceID + "&gameid=" +gameID+ "&score=" + score + "&name="+WWW.EscapeURL(_name)+"&modeid=" + localModeID + "&hash=" + StringCipher.GetMd5Hash(score)+"&t="+UnityEngine.Random.value;
		Debug.Log(_urlSubmit);
		WWW www = new WWW(_urlSubmit);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			result(null);
		}
		else
		{
			result(www.text);
		}
		www.Dispose();
	}
	///<summary>
	///GetRank
	///</summary>
	public static IEnumerator GetRank(int score, string _name,int localModeID, Action<string> result)
	{
		string temp = urlRequest + "/api/services/getrank?deviceid=" + deviceID + "&gameid=" + gameID +"&score="+ score + "&name="+WWW.EscapeURL(_name)+"&modeid="+localModeID+"&hash="+StringCipher.GetMd5Hash(score)+"&t="+UnityEngine.Random.value;
		WWW www = new WWW(temp);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			result(null);
		}
		else
		{
			result(www.text);
		}
		www.Dispose();
	}

	public static IEnumerator GetListBanner(Action<string> result){
		string _url = urlRequest + "/api/services/listadv";
		Debug.Log (_url);
		WWWForm _form = new WWWForm ();
		_form.AddField ("modeid", modeID);
		_form.AddField ("limit", 3);
		WWW www = new WWW (_url, _form);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			result (null);
		} else {
			result (www.text);
		}
		www.Dispose ();
	}
	public static IEnumerator LogViewBanner(int _typeAction, string _idGame){
		string _url = urlRequest + "/api/services/logadv";
		Debug.Log (_url);
		WWWForm _form = new WWWForm ();
		_form.AddField ("modeid", _idGame);
		_form.AddField ("modeidfrom", modeID);
		_form.AddField ("deviceid", deviceID);
		_form.AddField ("type", _typeAction);
		WWW www = new WWW (_url, _form);
		yield return www;
		www.Dispose ();
	}
	public static IEnumerator GetAdsConfig(Action<string> result){
		string tempLink = urlRequest + "/api/services/mediation?gameid=" + gameID + "&os=" + _idOS + "&t="+UnityEngine.Random.value;
		WWW www = new WWW (tempLink);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			result (null);
		} else {
			Debug.Log ("Config result "+www.text);
			result (www.text);
		}
		www.Dispose ();
	}
	public static IEnumerator GetAdsRate(Action<string> result){
		string tempLink = urlRequest + "/api/services/mediaion?gameid=&os=" + _idOS + "&t="+UnityEngine.Random.value;
		WWW www = new WWW (tempLink);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			result (null);
		} else {
			result (www.text);
		}
		www.Dispose ();
	}

	public static IEnumerator ChangeName(string name, int localModeId, Action<string> result)
	{
		string temp = urlRequest + "/api/services/changename?deviceid=" + deviceID + "&gameid=" + gameID + "&name=" + WWW.EscapeURL(name) + "&modeid=" + localModeId + "&t="+UnityEngine.Random.value;
		WWW www = new WWW(temp);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			result(null);
		}
		else
		{
			result(www.text);
		}
		www.Dispose();
	}
}
