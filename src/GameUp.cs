/*
 * Shows the result panel after a round and pays out its rewards. Start reads the round result
 * written to PlayerPrefs: a win shows cash, gold, bonus and score and starts the XP bar fill, and
 * a loss shows only bonus and score. Update fills the XP bar step by step, and the collect button
 * is enabled again once the fill stops. collectReward (win) or Continue (loss) passes the amounts
 * to the GameController, clears the round keys, may offer a review popup and destroys the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUp : MonoBehaviour
{
	public GameController GameC;

	public Text LevelRewardCash, LevelRewardGold, BonusRewardCash, XPReward, XPNeededTxt, LvLTxt, ScoreTxt;
	public int cashreward, goldreward, bonus, xp, score;
	private string series;
	public Image xpBar;
	public GameObject CollectButtton;
	public ParticleSystem LvLParticles;
	public int xpBoost;
	public int targetXp = 0;
	private bool isBoost = false;
	private float timer = 0.0f;
	GoogleAnalyticsV4 googleAnalytics;
	public GameObject messageBox;
	/// <summary>
	/// Reward multiplier; 1 pays normal rewards, and each successful doubleReward call adds one.
	/// </summary>
	private int counter = 1;
	void OnEnable ()
	{
		if (LvLParticles != null) {
			LvLParticles.Stop (true);
		}


	}

	void Start ()
	{
		// Both review keys are created on first use so reset can compare them.
		if (!PlayerPrefs.HasKey ("Review")) {
			PlayerPrefs.SetString ("Review", "NotDone");
		}
		if (!PlayerPrefs.HasKey ("ReviewCount")) {

			PlayerPrefs.SetInt ("ReviewCount", 0);
		}
		GameC = FindObjectOfType<GameController> ();
		googleAnalytics = FindObjectOfType<GoogleAnalyticsV4> ();

		if (PlayerPrefs.GetString ("GameStatus").Equals ("GameUp")) {
			LevelRewardCash.text = PlayerPrefs.GetInt ("CashReward").ToString ();
			LevelRewardGold.text = PlayerPrefs.GetInt ("GoldReward").ToString ();
			BonusRewardCash.text = PlayerPrefs.GetInt ("LevelBonus").ToString ();
			ScoreTxt.text = PlayerPrefs.GetInt ("PlayerGameScore").ToString ();
			googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Game Completed  " + PlayerPrefs.GetString ("GPSeries") + " Level " + PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level"))
				.SetEventAction ("Completed"));
			// Sends the XP to the controller first, so nextTargetXp and currentLvl below already
			// reflect it.
			GameC.UpdateXP (PlayerPrefs.GetInt ("XpReward"));
			isBoost = true;
			targetXp = PlayerPrefs.GetInt ("XpReward");
			XPNeededTxt.text = PlayerPrefs.GetInt ("XpReward").ToString () + "/" + GameC.nextTargetXp.ToString ();
			CollectButtton.SetActive (false);
		} else if (PlayerPrefs.GetString ("GameStatus").Equals ("GameOver")) {
			BonusRewardCash.text = PlayerPrefs.GetInt ("LevelBonus").ToString ();
			ScoreTxt.text = PlayerPrefs.GetInt ("PlayerGameScore").ToString ();
			CollectButtton.SetActive (true);
			googleAnalytics.LogEvent (new EventHitBuilder ()
				.SetEventCategory ("Game Over  " + PlayerPrefs.GetString ("GPSeries") + " Level " + PlayerPrefs.GetInt (PlayerPrefs.GetString ("GPSeason") + PlayerPrefs.GetString ("GPSeries") + "_Level"))
				.SetEventAction ("Failed"));
		}
		// Counts every visit to this panel; reset offers the review popup once the count is over
		// 2.
		PlayerPrefs.SetInt ("ReviewCount", (PlayerPrefs.GetInt ("ReviewCount") + 1));
	}

	/// <summary>
	/// timer is never reset, so after the first half second xpBoost goes up by one on every frame.
	/// With targetXp 30 and nextTargetXp 100 the bar stops at 0.3 and shows "30/100".
	/// </summary>
	void Update ()
	{
		if (isBoost) {
			timer += Time.deltaTime;
			if (timer >= 0.5f) {
				xpBoost++;
				xpBar.fillAmount = (float)xpBoost / GameC.nextTargetXp;
				XPReward.text = "LvL " + GameC.currentLvl.ToString ();

				XPNeededTxt.text = xpBoost.ToString () + "/" + GameC.nextTargetXp.ToString ();
				// Reaching the next level target fills the bar and plays the level particles.
				if (xpBoost >= GameC.nextTargetXp) {
					xpBar.fillAmount = 1.0f;
					isBoost = false;
					LvLParticles.Play (true);
					CollectButtton.SetActive (true);
					XPReward.text = "LvL " + GameC.currentLvl.ToString ();
				}
				// Clamps the shown XP to the earned amount and ends the fill.
				if (xpBoost >= targetXp) {
					xpBoost = targetXp;
					isBoost = false;
					CollectButtton.SetActive (true);
				}
			}

		}
	}

	/// <summary>
	/// Cash is the level reward plus bonus, times counter; after one doubling a reward of 100 with
	/// bonus 20 pays 240.
	/// </summary>
	public void   collectReward ()
	{
		GameC.UpdateCash ((PlayerPrefs.GetInt ("CashReward") + PlayerPrefs.GetInt ("LevelBonus")) * counter);
		GameC.UpdateGold (PlayerPrefs.GetInt ("GoldReward") * counter);
		GameC.UpdateScore (PlayerPrefs.GetInt ("PlayerGameScore") * counter);

		GamePlayController.isOver = false;
		reset ();
	}

	/// <summary>
	/// Only "completed" changes the rewards; the texts are redrawn with the new multiplier.
	/// </summary>
	public void doubleReward (string msg)
	{
		messageBox.SetActive (true);
		if (msg.Equals ("failed")) {
			messageBox.GetComponent<MessageBoxSady> ().UpdateMessage ("failed! reward can't be doubled.");
		} else if (msg.Equals ("completed")) {
			messageBox.GetComponent<MessageBoxSady> ().UpdateMessage ("congrats! reward has been doubled.");
			counter = counter + 1;
			LevelRewardCash.text = (PlayerPrefs.GetInt ("CashReward") * counter).ToString ();
			LevelRewardGold.text = (PlayerPrefs.GetInt ("GoldReward") * counter).ToString ();
			BonusRewardCash.text = (PlayerPrefs.GetInt ("LevelBonus") * counter).ToString ();
			ScoreTxt.text = (PlayerPrefs.GetInt ("PlayerGameScore") * counter).ToString ();

		} else if (msg.Equals ("incomplete")) {
			messageBox.GetComponent<MessageBoxSady> ().UpdateMessage ("Interupted! reward can't be doubled");
		}

	}

	public void doublerewardBtn ()
	{
		AllAds.Instance.doubleYourRewardChartboost ();
	}

	/// <summary>
	/// The loss path pays only bonus and score, with no multiplier.
	/// </summary>
	public void Continue ()
	{
		GameC.UpdateCash (PlayerPrefs.GetInt ("LevelBonus"));
		GameC.UpdateScore (PlayerPrefs.GetInt ("PlayerGameScore"));
		GamePlayController.isOver = false;
		reset ();
	}

	/// <summary>
	/// Records are broadcast before the result keys are deleted, which keeps those keys readable
	/// while the records update.
	/// </summary>
	void reset ()
	{
		updateAchAndTasks ();
		PlayerPrefs.DeleteKey ("CashReward");
		PlayerPrefs.DeleteKey ("GoldReward");
		PlayerPrefs.DeleteKey ("LevelBonus");
		PlayerPrefs.DeleteKey ("GameStatus");
		PlayerPrefs.DeleteKey ("XpReward");
		PlayerPrefs.DeleteKey ("PlayerGameScore");

		if (PlayerPrefs.GetString ("Review") == "NotDone" && PlayerPrefs.GetInt ("ReviewCount") > 2) {
			GameObject pop = Instantiate (GameC.popup);
			pop.GetComponent<PopUp> ().setPopUp ("Do you like the game?", "Please take a minute of your time to Review our game on the Google Playstore!", "REVIEW", "review");
			pop.gameObject.transform.SetParent (GameC.gameObject.transform, false);
			PlayerPrefs.SetInt ("ReviewCount", 0);
		}
		Destroy (this.gameObject);
	}

	void updateAchAndTasks ()
	{
		// Calls UpdateRecords on the controller object and all of its children that have it.
		GameC.gameObject.BroadcastMessage ("UpdateRecords");
	}
}
