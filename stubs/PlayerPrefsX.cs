// Stand-in for the PlayerPrefsX helper script: a string array kept as one PlayerPrefs string.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetStringArray(string key, string[] value) => PlayerPrefs.SetString(key, string.Join("|", value));
    public static string[] GetStringArray(string key) => PlayerPrefs.GetString(key).Split('|', StringSplitOptions.RemoveEmptyEntries);
}
