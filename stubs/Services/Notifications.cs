// Stand-in for the local notifications of Stan's Android Native plug-in, a phone's: nothing is
// posted. Scheduled notifications are kept (tests read Scheduled), their icon, sound and vibration not;
// the id of the notification the app was opened from is LaunchNotificationId, set by the host as the
// phone would (-1: none).
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationBuilder {

	internal int id, seconds;
	internal string title, message;

	public AndroidNotificationBuilder(int id, string title, string message, int seconds) {
		this.id = id;
		this.title = title;
		this.message = message;
		this.seconds = seconds;
	}

	public int Id { get { return id; } }

	public void SetIconName(string name) { }
	public void SetSoundName(string name) { }
	public void SetVibration(bool vibrate) { }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {

	public static int LaunchNotificationId;	// set by the host; -1: the app was not opened from one

	public event Action<int> OnNotificationIdLoaded;

	List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

	internal IList<AndroidNotificationBuilder> Scheduled { get { return scheduled.AsReadOnly(); } }

	// A notification with the same id replaces the one kept, as on the phone.
	public void ScheduleLocalNotification(AndroidNotificationBuilder builder) {
		CancelLocalNotification(builder.Id, false);
		scheduled.Add(builder);
		Debug.Log("Notification " + builder.Id + " in " + builder.seconds + " s: " + builder.message);
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs) {
		scheduled.RemoveAll(n => n.Id == id);
	}

	public void CancelAllLocalNotifications() {
		scheduled.Clear();
	}

	public void LocadAppLaunchNotificationId() {
		if (OnNotificationIdLoaded != null)
			OnNotificationIdLoaded(LaunchNotificationId);
	}
}
