// Stand-in for Google Analytics for Unity (GoogleAnalyticsV4, a script placed in the scene): no
// network, nothing is sent. The tracking codes and app fields are kept; every hit is printed.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

	public string androidTrackingCode, IOSTrackingCode, otherTrackingCode;
	public string productName, bundleVersion, bundleIdentifier;

	public void StartSession() {
		Debug.Log("GA session: " + androidTrackingCode + " " + productName + " " + bundleVersion);
	}

	public void LogScreen(string title) {
		Debug.Log("GA screen: " + title);
	}

	public void LogEvent(EventHitBuilder builder) {
		Debug.Log("GA event: " + builder.category + " / " + builder.action);
	}
}

public class EventHitBuilder {

	internal string category, action;

	public EventHitBuilder SetEventCategory(string eventCategory) {
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		action = eventAction;
		return this;
	}
}
