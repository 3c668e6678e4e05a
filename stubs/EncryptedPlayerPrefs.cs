// Small replacement for the outside encrypted-prefs script: each value is kept in PlayerPrefs beside
// an MD5 check of it; a value whose check fails reads as 0, as a missing one does.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
  public static int GetInt(string key) => int.Parse(Get(key), CultureInfo.InvariantCulture);
  public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
  public static float GetFloat(string key) => float.Parse(Get(key), CultureInfo.InvariantCulture);
  public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

  static string Check(string key, string value) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key + "=" + value)));

  static string Get(string key)
  {
    string value = PlayerPrefs.GetString(key);
    return PlayerPrefs.GetString(key + ".md5") == Check(key, value) ? value : "0";
  }

  static void Set(string key, string value)
  {
    PlayerPrefs.SetString(key, value);
    PlayerPrefs.SetString(key + ".md5", Check(key, value));
  }
}
