using UnityEngine;

/// <summary>
/// String settings kept in PlayerPrefs, saved as soon as they are set.
/// </summary>
public class PlayerPrefsController
{
    public static void SetStringData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static string GetStringData(string key, string defaultValue)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
    }
}
