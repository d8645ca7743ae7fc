/*
 * Runs daily-bonus and energy-refill logic on top of Android local notifications and stays alive
 * across scenes as one instance. On pause it schedules seven daily bonus reminders, plus a
 * 15-minute energy reminder when energy is below 10, and stores the time. On resume it cancels all
 * pending notifications. On start it asks for the id the app was launched from, and
 * OnNotificationIdLoaded reacts to it. Ids 1 to 7 give a bonus popup, id 8 refills energy, and a
 * negative id checks the time since the stored timestamp.
 */
using System;
using System.Runtime;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotificationManager : MonoBehaviour {

	public DateTime CurrentTime, PreviousTime;
	DateTime OldDate, currentDate;
	TimeSpan Difference;
	// Use this for initialization
	void Start () 
	{
		// Seeds the timestamp on first run so the elapsed-time check has a value to parse.
		if(!PlayerPrefs.HasKey("NowDate"))
		{
			// Stored as DateTime.ToBinary text, which keeps the DateTimeKind and round-trips
			// through DateTime.FromBinary.
			PlayerPrefs.SetString("NowDate",DateTime.Now.ToBinary().ToString());
		}
	
		// Subscribes before requesting the id so the handler is in place when the id arrives.
		SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId();
	}
	
	public static bool isLoaded=false;
	/// <summary>
	/// The static flag keeps the first instance alive across scene loads and destroys each later
	/// copy, so the pause and launch handling live on one object.
	/// </summary>
	void Awake () {
		
		if(!isLoaded)
		{
			DontDestroyOnLoad(this.gameObject);
			isLoaded=true;
		}
		else{
			Destroy (this.gameObject);
		}
	}
	
	
	void OnNotificationIdLoaded (int notificationid ) {
		// Ids 1 to 7 match the daily reminders from LaunchNotification. The reward is id times
		// 200, so id 3 gives 600 Cash and the action key "addcash600".
		if(notificationid >0 && notificationid<8)
		{
			GameObject popup=Instantiate(FindObjectOfType<GameController>().popup);
			popup.name="DailyBonus";
			popup.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform,false);
			popup.GetComponent<PopUp>().setPopUp("Daily Bonus","You got a daily bonus of "+ (notificationid*200).ToString() + " Cash.\nCome back tomorrow for more...","COLLECT REWARD","addcash"+(notificationid*200).ToString());
			SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification (notificationid,true);
		}

		if(notificationid==8)
		{
			EnergyFullNotification();
			SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification (notificationid,true);
		}
		// For a negative id, energy is refilled when more than 900 seconds have passed since the
		// stored timestamp and energy is below 10. For example, 1000 seconds away with energy 4
		// sets energy to 10, shows the popup and cancels pending notification 8.
		if(notificationid<0)
		{
			currentDate =  DateTime.Now;
			
			
			
			// Parses the binary timestamp written by Start, OnApplicationPause or
			// OnApplicationQuit.
			long nowDate = Convert.ToInt64(PlayerPrefs.GetString("NowDate"));
			
			//Convert the old time from binary to DataTime
			DateTime oldDate = DateTime.FromBinary(nowDate);
			
			print("oldDate: " + oldDate);
			
			
			Difference = currentDate.Subtract(oldDate);
			
			if(Difference.TotalSeconds>900 && PlayerPrefs.GetInt ("curr_energy")<10)
			{
				PlayerPrefs.SetInt("curr_energy",10);
				
				FindObjectOfType<GameController>().UpdateEnergy(0);
				
				
				GameObject popup=Instantiate(FindObjectOfType<GameController>().popup);
				popup.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform,false);
				popup.GetComponent<PopUp>().setPopUp("Energy FULL","You are now fully reloaded! Go and get the new mission.","OK","ok");

				
				
				
				SA_Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification (8,true);
				
			}
			
			
			print("diff in T Seconds :  " + Difference.TotalSeconds);
		}
		
	}
	
	/// <summary>
	/// Same refill and popup as the time-based path, but it does not cancel notification 8. The
	/// id-8 caller cancels it afterward.
	/// </summary>
	public void EnergyFullNotification()
	{
		PlayerPrefs.SetInt("curr_energy",10);
		FindObjectOfType<GameController>().UpdateEnergy(0);
		
		GameObject popup=Instantiate(FindObjectOfType<GameController>().popup);
		popup.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform,false);
		popup.GetComponent<PopUp>().setPopUp("Energy FULL","You are now fully reloaded! Go and get the new mission.","OK","ok");
	}

	
	
	public void LaunchNotification()
	{
		
		// Reminder n has id n and a delay of n × 86400 (60*60*24), and it advertises n × 200 Cash.
		// This matches the reward that OnNotificationIdLoaded grants for that id.
		AndroidNotificationBuilder not1 = new AndroidNotificationBuilder(1, Application.productName,"Free 200 Cash Bonus! Claim your Reward!",60*60*24);
		AndroidNotificationBuilder not2= new AndroidNotificationBuilder(2, Application.productName,"Free 400 Cash Bonus! Claim your Reward!",60*60*24*2);
		AndroidNotificationBuilder not3= new AndroidNotificationBuilder(3, Application.productName,"Free 600 Cash Bonus! Claim your Reward!",60*60*24*3);
		AndroidNotificationBuilder not4= new AndroidNotificationBuilder(4, Application.productName,"Free 800 Cash Bonus! Claim your Reward!",60*60*24*4);
		AndroidNotificationBuilder not5= new AndroidNotificationBuilder(5, Application.productName,"Free 1000 Cash Bonus! Claim your Reward!",60*60*24*5);
		AndroidNotificationBuilder not6= new AndroidNotificationBuilder(6, Application.productName,"Free 1200 Cash Bonus! Claim your Reward!",60*60*24*6);
		AndroidNotificationBuilder not7= new AndroidNotificationBuilder(7, Application.productName,"Free 1400 Cash Bonus! Claim your Reward!",60*60*24*7);



		not1.SetIconName("notification_icon_name");
		not1.SetSoundName("sound_notify");
		not1.SetVibration(true);

		not2.SetIconName("notification_icon_name");
		not2.SetSoundName("sound_notify");
		not2.SetVibration(true);

		not3.SetIconName("notification_icon_name");
		not3.SetSoundName("sound_notify");
		not3.SetVibration(true);

		not4.SetIconName("notification_icon_name");
		not4.SetSoundName("sound_notify");
		not4.SetVibration(true);

		not5.SetIconName("notification_icon_name");
		not5.SetSoundName("sound_notify");
		not5.SetVibration(true);

		not6.SetIconName("notification_icon_name");
		not6.SetSoundName("sound_notify");
		not6.SetVibration(true);

		not7.SetIconName("notification_icon_name");
		not7.SetSoundName("sound_notify");
		not7.SetVibration(true);
		
		
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not1);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not2);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not3);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not4);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not5);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not6);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(not7);


			// The energy reminder uses id 8, which OnNotificationIdLoaded treats as a refill. Its
			// delay of 15*60 = 900 matches the threshold of the elapsed-time check.
			if(PlayerPrefs.GetInt ("curr_energy")<10)
			{
				AndroidNotificationBuilder notE8 = new AndroidNotificationBuilder(8, "Energy reloaded!","Your Energy is loaded! Missions are organised to complete! Go and get the Command!",15*60); 
				notE8.SetIconName("notification_icon_name");
				notE8.SetSoundName("sound_notify");
				notE8.SetVibration(true);
				SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(notE8);
			}


		


	}
	
	
	
	/// <summary>
	/// Reminders are scheduled and the timestamp refreshed on every pause. Resuming cancels all
	/// pending notifications, so reminders fire only while the app stays in the background.
	/// </summary>
	void OnApplicationPause (bool pause)
	{
		Debug.Log ("Paused");
		if (pause)
		{
			LaunchNotification();
			PlayerPrefs.SetString("NowDate",DateTime.Now.ToBinary().ToString());
		}
		else
		{
			SA_Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();                    
		}
	}
	
	
	void OnApplicationQuit () {
		//Store the current time when it quits
		PlayerPrefs.SetString("NowDate",DateTime.Now.ToBinary().ToString());
	}
}
