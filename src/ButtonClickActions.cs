/*
 * Dispatches menu button strings to GameController menus with a click sound and analytics screen
 * logs, and stores sound and music toggles in PlayerPrefs. Awake seeds both keys to "True" and
 * syncs the toggles and music before Start finds GameController and the analytics object, which
 * actionOfButton relies on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickActions : MonoBehaviour {
	public GameController GC;


	//MusicSetting
	
	public Toggle Sounds,Musics;
	public AudioSource MusicSource;
	public AudioClip ClickSound;
	public GoogleAnalyticsV4 googleAnalytics;

	void Awake()
	{
		// Unset keys default to "True" so audio starts enabled.
		if (!PlayerPrefs.HasKey("Sounds"))
		{
			PlayerPrefs.SetString("Sounds","True");
		}
		if(!PlayerPrefs.HasKey("Musics"))
		{
			PlayerPrefs.SetString("Musics","True");
		}

		musicSetting ();
		soundSetting ();
	}
	// Use this for initialization
	void Start () {
		GC = FindObjectOfType<GameController>();
		googleAnalytics = FindObjectOfType<GoogleAnalyticsV4>();

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void click()
	{
		if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
	
				GetComponent<AudioSource> ().PlayOneShot (ClickSound);
		}
	}



	void musicSetting(){

		if (PlayerPrefs.GetString("Musics").Equals("True"))
		{
			MusicSource.Play();
			Musics.isOn = true;
		}

		else
		{
			MusicSource.Stop();
			Musics.isOn=false;
		}
	}
	
	
	
	void soundSetting(){
	
		if (PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			Sounds.isOn = true;
		}
		else
		{
			Sounds.isOn=false;
		}
	
	}
	
	
	public void setSound(bool s){
		// bool.ToString gives "True" or "False", matching the "True" checks; sound needs no
		// reapply because click reads the key on each press.
		PlayerPrefs.SetString("Sounds",s.ToString());
		print("Sound is " + s.ToString());
	}
	
	public void setMusic(bool m){
		PlayerPrefs.SetString("Musics",m.ToString());
		// Applied at once by starting or stopping MusicSource.
		musicSetting();
		print("Music is " + m.ToString());
	}




	/// <summary>
	/// An unrecognised string does nothing.
	/// </summary>
	public void actionOfButton(string btn_type)
	{
		if(btn_type =="store")
		{
			if(googleAnalytics != null) {
				googleAnalytics.LogScreen ("Store Screen");
			}
			click();
			GC.OpenMenu("GameStore");
		}
		else if(btn_type =="play_to_levels")
		{
			googleAnalytics.LogScreen ("Season Selection Screen");
			click();
			GC.OpenMenu("SeasonSelection");
		}
		else if(btn_type =="game_tasks")
		{
			click();
			GC.OpenMenu("Tasks");
			GC.OpenTask("DailyTasks");
		}
		else if(btn_type =="achievements")
		{
			googleAnalytics.LogScreen ("Game Achevements Screen");
			click();
			GC.OpenTask("GameAch");

		}
		else if(btn_type =="leaderboard")
		{
			click();
			// Loads the scene at build index 3.
			Application.LoadLevel(3);
		}
		else if(btn_type =="daily_tasks")
		{
			googleAnalytics.LogScreen ("Daily Task Screen");
			click();
			GC.OpenTask("DailyTasks");
		}
		else if(btn_type =="back_to_main")
		{
			googleAnalytics.LogScreen ("Home Screen");
			click();
			GC.OpenMenu("MainMenu");
		}
		else if(btn_type =="GunStore")
		{
			googleAnalytics.LogScreen ("Gun Store Screen");
			click();
			GC.OpenMenu("GunStore");
		}
		else if(btn_type =="settings")
		{
			GC.OpenMenu("Settings");
			click();
		}
		//for testing
		else if(btn_type =="cash")
		{
			// Grant fixed amounts without a click sound.
			GC.UpdateCash(50);
		}
		else if(btn_type =="gold")
		{
			GC.UpdateGold(100);
		}
		else if(btn_type =="xp")
		{
			GC.UpdateXP(10);
		}
		else if (btn_type == "energy")
		{
			GC.UpdateEnergy(1);
		}
		//common
		else if(btn_type =="back")
		{
			click();
			GC.Back();
		} 
		else if(btn_type == "PopUpBeforeVideo")
		{
			click();

			// The popup's action string is RewardedVideo, parented under GC like the other popups.
			GameObject popUp = Instantiate(GC.popup);//PopUp
			popUp.name = "WatchVideo";
			popUp.GetComponent<PopUp>().setPopUp("Watch Video!","Watch Video and get reward of 100 Cash","Watch Now","RewardedVideo");
			popUp.gameObject.transform.SetParent(GC.gameObject.transform, false);
		}
		else if(btn_type == "rateus")
		{
			click();
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
		}
	}

}
