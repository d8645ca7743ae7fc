// Stand-in for the AdMob part of Stan's Android Native plug-in: no network, no real ads. The unit
// ids and targeting are not kept. Online an interstitial loads and a shown banner goes on screen
// (printed); offline nothing loads.
using UnityEngine;

public enum GoogleGender { Unknown, Male, Female }

public enum AndroidMonth { JANUARY, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER }

public enum GADBannerSize { BANNER, SMART_BANNER }

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {

	internal bool interstitialLoaded;

	static bool Online() { return Application.internetReachability != NetworkReachability.NotReachable; }

	public void Init(string bannerUnitId) { }
	public void SetInterstisialsUnitID(string unitId) { }
	public void SetGender(GoogleGender gender) { }
	public void AddKeyword(string keyword) { }
	public void SetBirthday(int year, AndroidMonth month, int day) { }
	public void TagForChildDirectedTreatment(bool tag) { }

	public void StartInterstitialAd() { LoadInterstitialAd(); }

	public void LoadInterstitialAd() {
		if (Online())
			interstitialLoaded = true;
	}

	public void ShowInterstitialAd() {
		if (interstitialLoaded && Online()) {
			interstitialLoaded = false;
			Debug.Log("AdMob: interstitial shown");
		}
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		return new GoogleMobileAdBanner(anchor, size);
	}
}

public class GoogleMobileAdBanner {

	internal TextAnchor anchor;
	internal GADBannerSize size;
	bool onScreen;

	internal GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size) {
		this.anchor = anchor;
		this.size = size;
	}

	public bool IsOnScreen { get { return onScreen; } }

	public void Show() {
		onScreen = Application.internetReachability != NetworkReachability.NotReachable;
		Debug.Log(onScreen ? "AdMob: " + size + " banner shown at " + anchor : "AdMob: offline, no banner");
	}

	public void Hide() {
		onScreen = false;
	}
}
