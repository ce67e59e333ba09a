/*
 * Downloads a cross-promotion icon or banner once and caches it as a PNG under persistentDataPath,
 * named by kind and game id. SetDataLoad starts the coroutine on this component, so disabling or
 * destroying the object stops a download in progress. A file that is already cached is never
 * downloaded again.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class LoadIconAds : MonoBehaviour{

	internal void SetDataLoad(string _idGame, bool isIcon, string _link){
		StartCoroutine (LoadIconBanner (_idGame, isIcon, _link));
	}

	bool IsInsideDataPath(string _path){
		string _base = Path.GetFullPath (Application.persistentDataPath).TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath (_path).StartsWith (_base, System.StringComparison.Ordinal);
	}

	IEnumerator LoadIconBanner(string _idGame, bool isIcon, string _link){
		string _dataPNG = isIcon ? "icon" + _idGame : "banner" + _idGame;
		string _dataPath = Application.persistentDataPath + "/" + _dataPNG + ".png";
		// Resolving the path first drops any id whose dot segments would lead outside the data
		// folder.
		if (!IsInsideDataPath (_dataPath)) {
			yield break;
		}
		if (!FileController.isHaveImg (_dataPath)) {
			Texture2D _tempTexture = null;
			if (isIcon) {
				// Icons start at 80 by 80 and banners at 400 by 200, but LoadImage resizes the
				// texture to whatever image arrives.
				_tempTexture = new Texture2D (80, 80, TextureFormat.ARGB4444, false);
			} else {
				_tempTexture = new Texture2D (400, 200, TextureFormat.ARGB4444, false);
			}
			WWW www = new WWW (_link);
			yield return www;
			// Only a downloaded image is cached; a failed or non-image answer is fetched again next time.
			if (string.IsNullOrEmpty (www.error) && _tempTexture.LoadImage (www.bytes)) {
				FileController.SaveTextureToFile (_tempTexture, _dataPath);
			}
			www.Dispose ();
			Destroy (_tempTexture);
		}
	}
}
