/*
 * Drives the main menu: it hides the loader on Awake, shows an interstitial through GoogleAds on
 * every Start but the first, loads the LevelSelect scene, and opens one of two store pages after
 * logging an analytics event.
 */
using UnityEngine;
public class MainManager : MonoBehaviour {
	public bool useSlideMe;
	public string packageName = "com.dorvotec.cartooncarparking";
	public string googlePlay = "https://play.google.com/store/apps/developer?id=Sample+Studio";
	public string slideMe = "http://slideme.org/user/dorvotec";
	public GameObject loader;
	
	void Awake() {
		loader.SetActive(false);
	}
	
	void Start () {
		// The first Start only sets the flag, so no ad shows then, while later Starts show one as
		// long as GoogleAds.instance keeps the flag.
		if(GoogleAds.instance.showInStart == false) {
			GoogleAds.instance.showInStart = true;
		} else {
			GoogleAds.ShowInterstitial();
		}
	}
	
	public void GoLevelSelect() {
		// The loader is shown before LoadLevel so that it is visible while the scene changes.
		loader.SetActive(true);
		Application.LoadLevel("LevelSelect");
	}
	
	void ToLevelSelect() {
		Application.LoadLevel("LevelSelect");
	}
	
	public void MoreGames() {
		if(useSlideMe == true) {
			// The event label says which of the two pages was opened.
			GoogleAnalyticsTurtle.instance.LogEvent("More Games Clicked", "To SlideMe", string.Empty, 0L);
			Application.OpenURL(slideMe);
		} else {
			GoogleAnalyticsTurtle.instance.LogEvent("More Games Clicked", "To Google Play", string.Empty, 0L);
			Application.OpenURL(googlePlay);
		}
	}
}
