// Plain stand-in for the ad service: one instance for the run; no ad is fetched or shown, an
// interstitial is only printed.
using UnityEngine;

public class GoogleAds : MonoBehaviour
{
  static GoogleAds _instance;
  public static GoogleAds instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = new GameObject("GoogleAds").AddComponent<GoogleAds>();
        DontDestroyOnLoad(_instance.gameObject);
      }
      return _instance;
    }
  }

  public bool showInStart;

  public static void ShowInterstitial() => Debug.Log("Ad: interstitial shown");
}
