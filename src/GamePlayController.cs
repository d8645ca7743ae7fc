/*
 * Runs one timed round of a level: it reads the chosen season, series, level and target counts
 * from PlayerPrefs, shows the matching level object, counts the clock down and tracks kills, score
 * and bonus. Other scripts report hits and kills through getHitPoint, getTarget,
 * getTargetKilledShotgun and addScoreBonus, and these update the HUD texts. The round ends through
 * OnGameOver when time runs out or PlayerDead is called, or through OnGameUp once enough targets
 * fall. Either ending writes the result and progress to PlayerPrefs, turns off the controls and
 * shows a loading object that returns to the "Main" scene. The static isOver flag stays set after
 * the round and is cleared again by GameUp.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives this instance; Update stops the clock while it is true, and GameUp
	/// resets it to false when rewards are taken.
	/// </summary>
	public static bool isOver = false;

	public int size;
	public AudioClip click;
	public GameObject pauseMenu;
	public NavMeshAgent agent;
	public int chiefs;
	public int rangers;
	public int commandors;
	public int soldiers;
	public float time;
	public GoogleAnalyticsV4 googleAnalytics;
	public AudioSource Musics;
	public GameObject PopObj;
	public GameObject[] Levels;
	public GameObject ObjectivePanel;

	/// <summary>
	/// The stored level number is 1-based, so level 3 turns on Levels[2]; the stored value must be
	/// from 1 to Levels.Length, or the array index throws.
	/// </summary>
	void EnableLevel ()
	{
		print ("'***********************************************'");
		Levels [PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") - 1].SetActive (true);
	}

	/// <summary>
	/// Sets up music, fades and the one-time hint before Start reads the round settings.
	/// </summary>
	void Awake ()
	{
		if (PlayerPrefs.GetString ("Musics").Equals ("True")) {
			Musics.Play ();
		} else {
			Musics.Stop ();
		}
		// Fades the full-screen image to transparent almost at once.
		blacky.CrossFadeAlpha (0.0f, 0.01f, true);
		// The hint shows only on the first run, because the key is written here; the round starts
		// paused while the popup is open.
		if (!PlayerPrefs.HasKey ("Hint")) {
			PlayerPrefs.SetString ("Hint", "NotDone");
			GameObject pop = Instantiate (PopObj);
			pop.name = "Hint";
			pop.GetComponent<PopUp> ().setPopUp ("Sensitivity Option", "*You can change the Aiming Sensitivity in Pause Menu", "OK", "sens");
			pop.gameObject.transform.SetParent (CanvasObj.gameObject.transform, false);
			isPause = true;

		} else {
			isPause = false;
		}
		// Hides the hit text so getHitPoint can fade it in later.
		hitText.CrossFadeAlpha (0.0f, 1.0f, true);
	}

	public void PlayerDead ()
	{
		isGameStarted = false;
		StartCoroutine (OnGameOver ());
	}

	public void Start ()
	{
		googleAnalytics = FindObjectOfType<GoogleAnalyticsV4> ();
		if (googleAnalytics != null) {
			googleAnalytics.LogScreen ("Game Play Screen");
			googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Game Play  " + PlayerPrefs.GetString ("GPSeries") + " Level " + PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level"))
				.SetEventAction ("Playing"));
		}
		print ("==========================================");
		print ("Mission " + PlayerPrefs.GetString ("GPSeason"));
		print ("Series " + PlayerPrefs.GetString ("GPSeries"));
		print ("Level " + PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level"));
		print ("Level Completed " + PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp"));
		print ("Chiefs " + PlayerPrefs.GetInt ("GPChiefs"));
		print ("Commandors " + PlayerPrefs.GetInt ("GPCommandors"));
		print ("Rangers " + PlayerPrefs.GetInt ("GPRangers"));
		print ("Soldiers " + PlayerPrefs.GetInt ("GPSoldiers"));
		print ("Main Target " + PlayerPrefs.GetString ("GPTarget"));
		print ("==========================================");
		EnableLevel ();
		chiefs = PlayerPrefs.GetInt ("GPChiefs");
		soldiers = PlayerPrefs.GetInt ("GPSoldiers");
		rangers = PlayerPrefs.GetInt ("GPRangers");
		commandors = PlayerPrefs.GetInt ("GPCommandors");
		// The target type name is also the suffix of its count key, so a target "Soldiers" reads
		// the same value as GPSoldiers.
		total_target = PlayerPrefs.GetInt ("GP" + PlayerPrefs.GetString ("GPTarget"));
		targetText.text = (total_target - targetKilled).ToString ();
		progressTxt.text = PlayerPrefs.GetString ("GPTarget") + " Remaining";
		// Clears the score and bonus of an earlier round, since addScoreBonus writes running
		// totals here for GameUp to read.
		PlayerPrefs.SetInt ("LevelBonus", 0);
		PlayerPrefs.SetInt ("PlayerGameScore", 0);
		// Restores normal game speed in case an earlier scene left time scaled.
		Time.timeScale = 1;
		time = PlayerPrefs.GetFloat ("GPTime");
		isGameStarted = true;
	}

	/// <summary>
	/// Counts the level time down only while the round runs and neither the pause nor the over flag
	/// is set.
	/// </summary>
	void Update ()
	{
		if (isPause || isOver) {
			return;
		}
		if (isGameStarted) {
			time -= Time.deltaTime;
			// With time 125.4 this gives minutes 2, hours 0, secs 5, shown as "00:2:05".
			int minutes = Mathf.FloorToInt (time / 60);
			int hours = Mathf.FloorToInt (minutes / 60f);
			int secs = Mathf.FloorToInt (time - (minutes * 60));
			GameTimerTxt.text = string.Format ("{00:00}:{01:0}:{02:00}", hours, minutes, secs);
			// The round ends once under one second is left, so the clock never shows a partial
			// last second; the flag drop stops this branch from starting a second coroutine.
			if (time < 1) {
				time = 0;
				isGameStarted = false;
				StartCoroutine (OnGameOver ());
			}

		}
	}

	public void getCountForAnimal ()
	{
	}

	/// <summary>
	/// Shows "&lt;name&gt; Shot" at once and fades it again after about two seconds through
	/// hideHitText.
	/// </summary>
	public void getHitPoint (string name)
	{
		hitText.text = name + " Shot";
		hitText.CrossFadeAlpha (1.0f, 0.2f, true);
		StartCoroutine (hideHitText ());
	}

	private IEnumerator hideHitText ()
	{
		yield return new WaitForSeconds (2.0f);
		hitText.CrossFadeAlpha (0.0f, 0.2f, true);
	}

	/// <summary>
	/// Adds reported kills and redraws the remaining count; with total_target 5, reports of 3 and
	/// then 2 leave 0 and start the win.
	/// </summary>
	public void getTarget (int count)
	{
		targetKilled += count;
		targetText.text = (total_target - targetKilled).ToString ();
		progressTxt.text = PlayerPrefs.GetString ("GPTarget") + " Remaining";
		// isTimeUp is set by both endings, so a kill after time is up cannot win, and the win
		// cannot start twice.
		if (targetKilled >= total_target && !isTimeUp) {
			StartCoroutine (OnGameUp ());
		}
	}

	/// <summary>
	/// Keeps its own kill counter, apart from targetKilled, and compares it with the same total.
	/// </summary>
	public void getTargetKilledShotgun (int kills)
	{
		targetKilledShotgun += kills;
		targetText.text = (total_target - targetKilledShotgun).ToString ();
		progressTxt.text = " Remaining";
		if (targetKilledShotgun >= total_target && !isTimeUp) {
			StartCoroutine (OnGameUp ());
		}
	}

	/// <summary>
	/// Stores the running totals in PlayerPrefs after every call, so GameUp can read them after the
	/// scene changes.
	/// </summary>
	public void addScoreBonus (int score, int bonus)
	{
		myScore += score;
		myBonus += bonus;
		scoreTxt.text = myScore.ToString ();
		PlayerPrefs.SetInt ("PlayerGameScore", myScore);
		PlayerPrefs.SetInt ("LevelBonus", myBonus);
	}

	/// <summary>
	/// Marks a loss, turns off the player controls and after one second sends the player to the
	/// main scene; a daily mission is marked not done.
	/// </summary>
	public IEnumerator OnGameOver ()
	{
		PlayerPrefs.SetString ("GameStatus", "GameOver");
		isOver = true;
		isTimeUp = true;
		if ((PlayerPrefs.GetString ("GPSeries") == "Daily")) {
			GameConstants.setDailyMission ("NotDone");
		}
		ControllerObj.SetActive (false);
		yield return new WaitForSeconds (1.0f);
		showLoadingBar ("gameover");
	}

	/// <summary>
	/// Marks a win and updates level progress for the Daily, Support and Sniper series before going
	/// back to the main scene after two seconds.
	/// </summary>
	IEnumerator OnGameUp ()
	{
		isOver = true;
		isTimeUp = true;
		ControllerObj.SetActive (false);
		PlayerPrefs.SetString ("GameStatus", "GameUp");
		isGameStarted = false;
		if ((PlayerPrefs.GetString ("GPSeries") == "Daily")) {
			GameConstants.setDailyMission ("Done");
			// Saves the finish moment as a binary DateTime string and starts a 24-hour (86400
			// second) wait for the next daily mission.
			PlayerPrefs.SetString ("DailyMissionTime", System.DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.SetFloat ("DailyMissionRemainingTime", (24 * 60 * 60));
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") < 10) {
				// Progress moves on only when the played level is the newest one open: level 4
				// with LevelComp 5 raises LevelComp to 6, while replaying level 2 changes nothing.
				if ((PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level")) == 1) {
					PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") + 1);
				}

			} else {
				// From level 10 on, the completed value is set back to 2 instead of going up.
				PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", 2);
			}
		} else if ((PlayerPrefs.GetString ("GPSeries") == "Support")) {
			GameConstants.setGameContracts ();
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") < 10) {
				if ((PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level")) == 1) {
					PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") + 1);
				}

			} else {
				PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", 2);
			}

		} else if ((PlayerPrefs.GetString ("GPSeries") == "Sniper")) {
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level") < 10) {
				if ((PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") - PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level")) == 1) {
					PlayerPrefs.SetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp", PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_LevelComp") + 1);
				}

			}

		}
		yield return new WaitForSeconds (2.0f);
		showLoadingBar ("gameup");
	}

	/// <summary>
	/// "paused" follows the choice saved in action by pauseButtonsAction; "gameover" and "gameup"
	/// always go to "Main". Each path adds the time spent in this scene to the saved "Timer" total.
	/// </summary>
	public void showLoadingBar (string gameStatus)
	{
		if (gameStatus.Equals ("paused")) {
			GameObject loadingObject = Instantiate (LoadingObj);
			loadingObject.name = "Loading...";
			if (action.Equals ("replay")) {
				PlayerPrefs.SetFloat ("Timer", PlayerPrefs.GetFloat ("Timer") + Time.timeSinceLevelLoad);
				// Reloads the scene that is loaded now, which replays the level.
				loadingObject.GetComponent<Loading> ().levelName (Application.loadedLevelName);
			} else if (action.Equals ("main")) {
				PlayerPrefs.SetFloat ("Timer", PlayerPrefs.GetFloat ("Timer") + Time.timeSinceLevelLoad);
				loadingObject.GetComponent<Loading> ().levelName ("Main");
				// Clears the status so the main scene does not show a result for a round that was
				// left.
				PlayerPrefs.SetString ("GameStatus", "NONE");
			}
			loadingObject.gameObject.transform.SetParent (CanvasObj.transform, false);
		} else if (gameStatus.Equals ("gameover") || gameStatus.Equals ("gameup")) {
			action = gameStatus;

			GameObject loadingObject = Instantiate (LoadingObj);
			loadingObject.name = "Loading...";
			PlayerPrefs.SetFloat ("Timer", PlayerPrefs.GetFloat ("Timer") + Time.timeSinceLevelLoad);

			loadingObject.GetComponent<Loading> ().levelName ("Main");
			loadingObject.gameObject.transform.SetParent (CanvasObj.transform, false);
		}

	}

	/// <summary>
	/// Only "replay" and "main" do anything beyond the click sound; action must be set before
	/// showLoadingBar reads it.
	/// </summary>
	public void pauseButtonsAction (string type)
	{
		if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
			GetComponent<AudioSource> ().PlayOneShot (click);
		}
		if (type.Equals ("replay")) {
			action = type;
			showLoadingBar ("paused");
		} else if (type.Equals ("main")) {
			action = type;
			showLoadingBar ("paused");
		}
	}

	/// <summary>
	/// Checked by Update to stop the clock; set by the hint popup, the pause button and
	/// setPauseStatus.
	/// </summary>
	public bool isPause;

	public void setPauseStatus (bool status)
	{
		isPause = status;
	}

	public bool getPauseStatus ()
	{
		return isPause;
	}

	/// <summary>
	/// Only "pause" does anything: it stops the clock and opens a new pause menu under the canvas.
	/// </summary>
	public void Hud (string name)
	{
		if (name.Equals ("pause")) {
			if (PlayerPrefs.GetString ("Sounds").Equals ("True")) {
				GetComponent<AudioSource> ().PlayOneShot (click);
			}
			isPause = true;
			GameObject pauseObj = Instantiate (pauseMenu);
			pauseObj.transform.SetParent (CanvasObj.transform, false);
			pauseObj.name = "PauseMenu";
		}
	}

	public GameObject ControllerObj;

	public Text hitText;
	public Text targetText;
	public Text scoreTxt;
	public Image blacky;
	string action;
	private int targetKilled;
	private bool isTimeUp;
	public Text progressTxt;
	private int targetKilledShotgun;
	private int myScore;
	private int myBonus;
	public Text GameTimerTxt;
	public int total_target;
	private bool isGameStarted;
	private bool isLoading;
	public GameObject LoadingObj;
	public GameObject CanvasObj;
}
