/*
 * Loads JSON config assets from Resources into the static fields and lists of GameData, and loads
 * or saves player settings in PlayerPrefs. InitConfig runs the steps in a fixed order: rates and
 * spacing tables, special-item types, language strings, then saved settings. Spacing entries are
 * appended to the existing GameData lists, while special items and languages replace theirs
 * wholesale. Every settings key is the StrCoin prefix plus a field name.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class ConfigLoad : MonoBehaviour
{
    /// <summary>
    /// Prefixes every settings key, and is also stored under "File" as the marker that defaults
    /// have already been written.
    /// </summary>
    public static string StrCoin = "Google_DunkShot_";



    public static ConfigLoad _Ins;
    void Awake()
    {
        _Ins = this;
    }

    private void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Static, so it works without _Ins being set; GameControl calls it before building the UI.
    /// </summary>
    public static void InitConfig()
    {
        InitBasic();
        InitSpecialItem();
        InitLanguge();
        ReaderGameData();
    }
    /*基础配置加载*/
    private static void InitBasic() {
        // The path is relative to a Resources folder and has no file extension.
        JsonArray arrayBasic = DataManagerDeserializeArray("config/BasicConfig");
        foreach (var item in arrayBasic)        {
            var jBasic = item as JsonObject;

            // If the array has several entries, each one overwrites these two rates, so the last
            // entry wins, while the spacing lists keep growing.
            GameData.AddRate = jBasic.GetFloat("Add_Rate");
            
            GameData.Perfect_Add_Rate = jBasic.GetFloat("Perfect_Add_Rate");

            // Only the property values are read; the key names are ignored, and order follows the
            // JSON object.
            foreach (KeyValuePair<string,object> kB in jBasic.GetJsonObject("Spacing_X"))
            {
                var btemp = kB.Value as JsonObject;
                Spacing sx = new Spacing();
                sx.Score = btemp.GetInt("Score");
                sx.weight = btemp.GetFloat("weight");
                GameData.Spacing_X_List.Add(sx);
            }

            foreach (KeyValuePair<string, object> kB in jBasic.GetJsonObject("Spacing_Y"))
            {
                var btemp = kB.Value as JsonObject;
                Spacing sy = new Spacing();
                sy.Score = btemp.GetInt("Score");
                sy.weight = btemp.GetFloat("weight");
                GameData.Spacing_Y_List.Add(sy);
            }
        }
    }

    /*特殊事件配置加载*/
    private static void InitSpecialItem() {


        var jsonObj = DataManagerDeserializeObject("config/Special_Items");

        List<SpecialItem> items = new List<SpecialItem>();
        // Reads Type1, Type2 and so on until the first missing key, so Type1, Type2 and Type4 load
        // only two items, with IDs 1 and 2.
        for (int i = 1; jsonObj.ContainsKey("Type" + i); i++)
        {
            var itemObj = jsonObj["Type" + i] as JsonObject;

            SpecialItem sitem = new SpecialItem();
            sitem.ID = i;
            sitem.Score = itemObj.GetInt("Score");
            sitem.weight = itemObj.GetFloat("weight");

            foreach (KeyValuePair<string, object> kPx in itemObj.GetJsonObject("Position_x"))
            {
                var xData = kPx.Value as JsonObject;

                // Entries with a weight of zero or below never reach the position lists.
                if (xData.GetFloat("weight") > 0) {
                    PointText fx = new PointText();
                    fx.PointNum = xData.GetFloat("Point");
                    fx.weight = xData.GetFloat("weight");
                    sitem.Point_X_List.Add(fx);
                }
            }

            foreach (KeyValuePair<string, object> kPy in itemObj.GetJsonObject("Position_y"))
            {
                var yData = kPy.Value as JsonObject;
                if (yData.GetFloat("weight") > 0)
                {
                    PointText fy = new PointText();
                    fy.PointNum = yData.GetFloat("Point");
                    fy.weight = yData.GetFloat("weight");
                    sitem.Point_Y_List.Add(fy);
                }
            }

            items.Add(sitem);
        }
        GameData.SpecialItem_List = items;
    }

    /*语言切换配置加载*/
    private static void InitLanguge() {

        JsonArray arrayLanguge = DataManagerDeserializeArray("config/Languge");

        List<LanguageType> Language_List = new List<LanguageType>();

        foreach (var item in arrayLanguge)
        {
            var jLanguge = item as JsonObject;

            // The config key "NEW BEST" contains a space and maps to NEWBEST.
            Language_List.Add(new LanguageType
            {
                LANGUGE = jLanguge.GetString("LANGUGE"),
                PAUSED = jLanguge.GetString("PAUSED"),
                MAINMENU = jLanguge.GetString("MAINMENU"),
                RESUME = jLanguge.GetString("RESUME"),
                SETTINGS = jLanguge.GetString("SETTINGS"),
                SOUNDS = jLanguge.GetString("SOUNDS"),
                VIBRATION = jLanguge.GetString("VIBRATION"),
                ON = jLanguge.GetString("ON"),
                OFF = jLanguge.GetString("OFF"),
                NEWBEST = jLanguge.GetString("NEW BEST"),
                BESTSCORE = jLanguge.GetString("BESTSCORE"),
                DRAGIT = jLanguge.GetString("DRAGIT")
            });
        }
        GameData.Language_List = Language_List;
    }






    static JsonObject DataManagerDeserializeObject(string path)
    {
        // Unlike DataManagerDeserializeArray, this version logs a missing asset but does not
        // return early.
        TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));

        if (textAsset == null)
        {
            Debug.LogError("DataError! Path: " + path);
        }

        return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(textAsset.text);
    }

    static JsonArray DataManagerDeserializeArray(string path)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));

        if (textAsset == null)
        {
            Debug.LogError("DataError! Path: " + path);
            // The caller receives null when the asset is missing.
            return null;
        }

        return SimpleJson.SimpleJson.DeserializeObject<JsonArray>(textAsset.text);
    }



    /// <summary>
    /// Save writes to storage at once instead of waiting for the application to quit.
    /// </summary>
    public static void WriteGameData()
    {
        PlayerPrefs.SetInt(StrCoin + "HighScore", GameData.HighScore);
        PlayerPrefs.SetInt(StrCoin + "IsOpenMusic", GameData.IsOpenMusic);
        PlayerPrefs.SetInt(StrCoin + "IsOpenVibrate", GameData.IsOpenVibrate);
        PlayerPrefs.SetInt(StrCoin + "Language", GameData.Language);
        PlayerPrefs.Save();
    }


    public static void ReaderGameData()
    {
        // Unity's GetString returns an empty string for a missing key, so the empty check is what
        // detects a first run.
        if (PlayerPrefs.GetString("File") == null || PlayerPrefs.GetString("File") == string.Empty)
        {
            PlayerPrefs.SetString("File", StrCoin);

            GameData.HighScore = 0;
            GameData.IsOpenMusic = 1;
            GameData.IsOpenVibrate = 1;
            GameData.Language = 0;

            PlayerPrefs.SetInt(StrCoin + "HighScore", GameData.HighScore);
            PlayerPrefs.SetInt(StrCoin + "IsOpenMusic", GameData.IsOpenMusic);
            PlayerPrefs.SetInt(StrCoin + "IsOpenVibrate", GameData.IsOpenVibrate);
            // Defaults are set here but not flushed with Save.
            PlayerPrefs.SetInt(StrCoin + "Language", GameData.Language);
        }
        else
        {
            // A missing key reads as 0.
            GameData.HighScore = PlayerPrefs.GetInt(StrCoin + "HighScore");
            GameData.IsOpenMusic = PlayerPrefs.GetInt(StrCoin + "IsOpenMusic");
            GameData.IsOpenVibrate = PlayerPrefs.GetInt(StrCoin + "IsOpenVibrate");
            GameData.Language = PlayerPrefs.GetInt(StrCoin + "Language");
        }
    }



}
