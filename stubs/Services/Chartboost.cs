// Stand-in for the Chartboost SDK (ChartboostSDK): no network, no real ads. Online a cache request
// readies an ad; offline nothing is ready and a rewarded-video cache request reports
// didFailToLoadRewardedVideo(InternetUnavailable). Showing uses the ad (printed). A rewarded video
// plays for VIDEO_SECONDS of game time on the "Chartboost" object, then is reported watched to the end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {

	public enum CBLocation { Default }

	public enum CBImpressionError { Internal, InternetUnavailable, NoAdFound }

	public class Chartboost : MonoBehaviour {

		const float VIDEO_SECONDS = 5f;
		const int VIDEO_REWARD = 1;	// set on Chartboost's site; the game ignores it

		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
#pragma warning disable 0067	// never raised: the stand-in's videos are always watched to the end
		public static event Action<CBLocation> didDismissRewardedVideo;
#pragma warning restore 0067

		static Chartboost sdk;
		static bool autoCache;
		static List<CBLocation> interstitials, videos;	// the ready ads, made when first needed

		static bool Online() { return Application.internetReachability != NetworkReachability.NotReachable; }

		public static Chartboost CreateWithAppId(string appId, string appSignature) {
			if (sdk == null) {
				GameObject go = new GameObject("Chartboost");
				sdk = go.AddComponent<Chartboost>();
				DontDestroyOnLoad(go);
				Debug.Log("Chartboost: started for app " + appId);
			}
			return sdk;
		}

		public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }

		// Before CreateWithAppId there is no SDK: cache requests are ignored.
		public static void cacheInterstitial(CBLocation location) {
			if (sdk != null && Online() && !hasInterstitial(location))
				interstitials.Add(location);
		}

		public static bool hasInterstitial(CBLocation location) {
			if (interstitials == null)
				interstitials = new List<CBLocation>();
			return interstitials.Contains(location);
		}

		public static void showInterstitial(CBLocation location) {
			if (!hasInterstitial(location)) {
				Debug.Log("Chartboost: no interstitial ready at " + location);
				return;
			}
			interstitials.Remove(location);
			Debug.Log("Chartboost: interstitial shown at " + location);
			if (autoCache)
				cacheInterstitial(location);
		}

		public static void cacheRewardedVideo(CBLocation location) {
			if (sdk == null)
				return;
			if (!Online()) {
				if (didFailToLoadRewardedVideo != null)
					didFailToLoadRewardedVideo(location, CBImpressionError.InternetUnavailable);
			}
			else if (!hasRewardedVideo(location))
				videos.Add(location);
		}

		public static bool hasRewardedVideo(CBLocation location) {
			if (videos == null)
				videos = new List<CBLocation>();
			return videos.Contains(location);
		}

		public static void showRewardedVideo(CBLocation location) {
			if (sdk == null || !hasRewardedVideo(location)) {
				if (didFailToLoadRewardedVideo != null)
					didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
				return;
			}
			videos.Remove(location);
			Debug.Log("Chartboost: rewarded video playing at " + location);
			sdk.StartCoroutine(sdk.PlayVideo(location));
		}

		IEnumerator PlayVideo(CBLocation location) {
			yield return new WaitForSeconds(VIDEO_SECONDS);
			Debug.Log("Chartboost: rewarded video watched at " + location);
			if (didCompleteRewardedVideo != null)
				didCompleteRewardedVideo(location, VIDEO_REWARD);
			if (autoCache && Online())
				cacheRewardedVideo(location);
		}
	}
}
