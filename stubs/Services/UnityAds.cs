// Stand-in for Unity Ads (UnityEngine.Advertisements): no network, no real ads. Online, Show plays the
// zone's ad at once (printed) and reports it Finished; offline there is no ad: Show(zone) does nothing
// (prints nothing) and Show(zone, options) reports Failed. Results come back synchronously.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		public static void Initialize(string gameId) {
			Debug.Log("Unity Ads: initialized for game " + gameId);
		}

		public static void Show(string zone) {
			Show(zone, null);
		}

		public static void Show(string zone, ShowOptions options) {
			ShowResult result = ShowResult.Failed;
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				Debug.Log("Unity Ads: " + zone + " ad shown");
				result = ShowResult.Finished;
			}
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
