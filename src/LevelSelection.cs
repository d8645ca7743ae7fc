/*
 * Drives the season picker: it seeds lock states in PlayerPrefs, builds each season's weather
 * figures and shows them in the UI. selectSeason is the entry point for the buttons. A locked
 * season opens a purchase popup. An unlocked season rebuilds its figures through setValues,
 * records its name under "GPSeason", calls GC.OpenMenu("LevelSelection") and passes the season to
 * uiManager.DrawUI. setValues must run before setLevelUI for a season, because setLevelUI reads
 * the object that setValues creates.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	
	GameController GC;
	UIManager uiManager;
	public AudioClip clicksound;
	private missions SpringSeason,SnowSeason,AutumnSeason;

	public Button snow,spring;

	public string Season;

	public Sprite springImage,snowImage,autumnImage;

	public Image seasonImage;
	public Text temperatureText,fogText,humidityText,visibilityText;
	/// <summary>
	/// Unicode degree sign, added after the temperature number.
	/// </summary>
	private char degree = '\u00B0';
	[System.Serializable]
	public class missions{
		public Sprite image{get;set;}
		public int fog{get;set;}
		public int humidity{get;set;}
		public int temperature{get;set;}
		public int visibility{get;set;}
	}

	/// <summary>
	/// Stores the name in Season, then builds the matching holder and draws it. An unrecognized
	/// name builds nothing, and setLevelUI then leaves the UI unchanged.
	/// </summary>
	void setValues(string season)
	{
		Season=season;
		if(season.Equals("spring"))
		{
			SpringSeason=new missions();
			SpringSeason.fog=10;
			SpringSeason.humidity = 40;
			SpringSeason.visibility = 5;
			SpringSeason.temperature =25;
			SpringSeason.image=springImage;

		}
		else if(season.Equals("snow"))
		{

			SnowSeason=new missions();
			SnowSeason.fog=30;
			SnowSeason.humidity = 65;
			SnowSeason.visibility = 2;
			SnowSeason.temperature =-17;
			SnowSeason.image=snowImage;
			
		}
		else if(season.Equals("autumn"))
		{
			AutumnSeason=new missions();
			AutumnSeason.fog=3;
			AutumnSeason.humidity = 20;
			AutumnSeason.visibility = 10;
			AutumnSeason.temperature =30;
			AutumnSeason.image=autumnImage;
			
		}
		setLevelUI(season);
	}

	void setLevelUI(string season)
	{
		if(season.Equals("spring"))
		{
			seasonImage.sprite=SpringSeason.image;
			// The label is the number, the degree sign and " C", so spring gives "25° C" and snow
			// gives "-17° C".
			temperatureText.text=SpringSeason.temperature.ToString()+degree.ToString()+ " C";
			visibilityText.text=SpringSeason.visibility.ToString()+" KM";
			fogText.text=SpringSeason.fog.ToString()+" %";
			humidityText.text=SpringSeason.humidity.ToString()+" %";

		}
		else if(season.Equals("snow"))
		{
			seasonImage.sprite=SnowSeason.image;
			temperatureText.text=SnowSeason.temperature.ToString()+degree.ToString()+ " C";
			visibilityText.text=SnowSeason.visibility.ToString()+" KM";
			fogText.text=SnowSeason.fog.ToString()+" %";
			humidityText.text=SnowSeason.humidity.ToString()+" %";
			
		}
		else if(season.Equals("autumn"))
		{
			seasonImage.sprite=AutumnSeason.image;
			temperatureText.text=AutumnSeason.temperature.ToString()+degree.ToString()+ " C";
			visibilityText.text=AutumnSeason.visibility.ToString()+" KM";
			fogText.text=AutumnSeason.fog.ToString()+" %";
			humidityText.text=AutumnSeason.humidity.ToString()+" %";

		}
	}

	void Start () {
	
		GC=FindObjectOfType<GameController>();
		uiManager=FindObjectOfType<UIManager>();

		// Spring is shown by default before the lock keys are seeded; setValues does not read the
		// lock state.
		setValues("spring");

		// Seeds each lock state only when its key is missing, so values stored later are not
		// overwritten here. Spring starts unlocked; autumn and snow start locked.
		if(!PlayerPrefs.HasKey("autumn"))
		{
			PlayerPrefs.SetString("autumn","locked");
		}
		if(!PlayerPrefs.HasKey("spring"))
		{
			PlayerPrefs.SetString("spring","unlocked");
		}
		if(!PlayerPrefs.HasKey ("snow"))
		{
			PlayerPrefs.SetString ("snow", "locked");
		}
	
	}

	void sounds(AudioClip aud)
	{
		if(PlayerPrefs.GetString ("Sounds").Equals("True"))
		{
			GetComponent<AudioSource> ().PlayOneShot (clicksound);
		}
	}
	

	
	public void selectSeason(string name)
	{
		sounds(clicksound);

		if(name=="spring")
		{
			// A stored value that is neither "locked" nor "unlocked" matches neither branch, and
			// the click does nothing more than play the sound.
			if(PlayerPrefs.GetString(name).Equals("locked"))
			{
				GameObject popup=Instantiate(GC.popup);
				// Arguments are title, message, button label and a per-season action key handed to
				// PopUp.
				popup.GetComponent<PopUp>().setPopUp("Season Locked","Do you want to purchase using 200 Gold?","PURCHASE","purchaseSeasonSpring");
				
				popup.gameObject.transform.SetParent(GC.gameObject.transform,false);
				
			}
			else if(PlayerPrefs.GetString(name).Equals("unlocked")){
				setValues(name);
				PlayerPrefs.SetString("GPSeason", "Spring");
				GC.OpenMenu("LevelSelection");
				// The level index passed is the saved completed count minus one. If nothing has
				// been saved, GetInt returns 0 and the index is -1.
				uiManager.DrawUI("Spring","Sniper",PlayerPrefs.GetInt ("SpringSniper_LevelComp")-1);
			}
		}
		else if(name=="snow")
		{
			if(PlayerPrefs.GetString(name).Equals("locked"))
			{
				GameObject popup=Instantiate(GC.popup);
				popup.GetComponent<PopUp>().setPopUp("Season Locked","Do you want to purchase using 200 Gold?","PURCHASE","purchaseSeasonSnow");
				
				popup.gameObject.transform.SetParent(GC.gameObject.transform,false);
				
			}
			else if(PlayerPrefs.GetString(name).Equals("unlocked"))
			{
				setValues(name);
				PlayerPrefs.SetString("GPSeason", "Snow");
				GC.OpenMenu("LevelSelection");
				uiManager.DrawUI("Snow","Sniper",PlayerPrefs.GetInt ("SnowSniper_LevelComp")-1);
			}

		}
		else if(name=="autumn")
		{
			if(PlayerPrefs.GetString(name).Equals("locked"))
			{
				GameObject popup=Instantiate(GC.popup);
				popup.GetComponent<PopUp>().setPopUp("Season Locked","Do you want to purchase using 200 Gold?","PURCHASE","purchaseSeasonAutumn");
				
				popup.gameObject.transform.SetParent(GC.gameObject.transform,false);
				
			}
			else if(PlayerPrefs.GetString(name).Equals("unlocked"))
			{
				setValues(name);
				PlayerPrefs.SetString("GPSeason", "Autumn");
				GC.OpenMenu("LevelSelection");
				uiManager.DrawUI("Autumn","Sniper",PlayerPrefs.GetInt ("AutumnSniper_LevelComp")-1);
			}
		}
	}
	
}
