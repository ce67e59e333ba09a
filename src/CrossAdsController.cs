using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The studio's other games, from the server's list: those with a link are kept, and one is shown
/// by logging a view and opening its link.
/// </summary>
public class CrossAdsController
{
    static List<JSONNode> _listAds = new List<JSONNode>();

    public static void Load()
    {
        BaseService._instance.StartCoroutine(HTTPControllerScript.GetListBanner((string result) =>
        {
            _listAds.Clear();
            JSONNode _result = string.IsNullOrEmpty(result) ? null : JSON.Parse(result);
            if (_result == null || !_result["return"].AsBool)
            {
                return;
            }
            foreach (JSONNode _item in _result["data"].AsArray.Children)
            {
                if (!string.IsNullOrEmpty(_item["linkandroid"].Value))
                {
                    _listAds.Add(_item);
                }
            }
        }));
    }

    public static bool isHaveAds()
    {
        return _listAds.Count > 0;
    }

    public static void Show()
    {
        JSONNode _item = _listAds[Random.Range(0, _listAds.Count)];
        BaseService._instance.StartCoroutine(HTTPControllerScript.LogViewBanner(0, _item["id"].Value));
        Application.OpenURL(_item["linkandroid"].Value);
    }
}
