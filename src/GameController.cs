/*
 * Drives the main menu. It shows one menu panel at a time, with a back history. It keeps cash,
 * gold, energy, level and XP in PlayerPrefs and shows them in whichever Text fields are set. It
 * clones the popup prefab to ask about quitting or buying energy. OpenMenu and Back both go
 * through ShowMenu, and every balance change writes PlayerPrefs before redrawing the totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	public GameObject popup;
	public GameObject[] Menus = new GameObject[0];
	public GameObject[] TaskPanels = new GameObject[0];
	public GameObject RewardPanel;
	public Text cashText, goldText, energyText, levelText;

	private string currentMenu;
	private List<string> history = new List<string> ();

	public int nextTargetXp {
		get {
			PlayerLevels pl = FindObjectOfType<PlayerLevels> ();
			// Reads xpNeeded from the first active PlayerLevels, or 0 when none is found; UpdateXP
			// takes 0 to mean that no level-up is possible.
			return pl != null ? pl.xpNeeded : 0;
		}
	}

	public int currentLvl {
		get { return PlayerPrefs.GetInt ("curr_lvl"); }
	}

	void Awake ()
	{
		if (!PlayerPrefs.HasKey ("curr_energy")) {
			PlayerPrefs.SetInt ("curr_energy", 10);
		}
		if (!PlayerPrefs.HasKey ("curr_lvl")) {
			PlayerPrefs.SetInt ("curr_lvl", 1);
		}
	}

	void Start ()
	{
		ShowTotals ();
		OpenMenu ("MainMenu");
		if (RewardPanel != null) {
			string status = PlayerPrefs.GetString ("GameStatus");
			// A missing GameStatus key reads as an empty string, which keeps the panel hidden.
			RewardPanel.SetActive (status.Equals ("GameUp") || status.Equals ("GameOver"));
		}
	}

	void ShowTotals ()
	{
		if (cashText != null)
			cashText.text = PlayerPrefs.GetInt ("total_cash").ToString ();
		if (goldText != null)
			goldText.text = PlayerPrefs.GetInt ("total_gold").ToString ();
		if (energyText != null)
			energyText.text = PlayerPrefs.GetInt ("curr_energy").ToString () + "/10";
		if (levelText != null)
			levelText.text = currentLvl.ToString ();
	}

	bool ShowMenu (string name)
	{
		// Every menu whose name differs is hidden, so an unknown name hides all of them, returns
		// false and leaves currentMenu as it was.
		bool found = false;
		foreach (GameObject menu in Menus) {
			menu.SetActive (menu.name == name);
			found |= menu.name == name;
		}
		MainMenuDeerShowHide deer = FindObjectOfType<MainMenuDeerShowHide> ();
		if (found && deer != null) {
			if (name == "MainMenu")
				deer.ShowDeer ();
			else
				deer.HideDeer ();
		}
		if (found)
			currentMenu = name;
		return found;
	}

	public void OpenMenu (string name)
	{
		string left = currentMenu;
		// Nothing is pushed for an unknown or already-current name; for example, opening MainMenu,
		// then Settings, then GunStore leaves history as [MainMenu, Settings].
		if (!ShowMenu (name) || name == left)
			return;
		// the main menu is the root: going there forgets the way back
		if (name == "MainMenu")
			history.Clear ();
		else if (left != null)
			history.Add (left);
	}

	public void OpenTask (string name)
	{
		foreach (GameObject panel in TaskPanels) {
			panel.SetActive (panel.name == name);
		}
	}

	public void Back ()
	{
		// Back never pushes: it shows the last history entry and drops it. With no history left,
		// it loads the Main scene unless that scene is already loaded.
		if (currentMenu == "MainMenu") {
			GameObject pop = Instantiate (popup);
			pop.GetComponent<PopUp> ().setPopUp ("Quit Game", "Do you really want to quit?", "QUIT", "quit");
			pop.transform.SetParent (transform, false);
		} else if (history.Count > 0) {
			ShowMenu (history [history.Count - 1]);
			history.RemoveAt (history.Count - 1);
		} else if (Application.loadedLevelName != "Main") {
			Application.LoadLevel ("Main");
		}
	}

	public void UpdateCash (int delta)
	{
		PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") + delta);
		ShowTotals ();
	}

	public void UpdateGold (int delta)
	{
		PlayerPrefs.SetInt ("total_gold", PlayerPrefs.GetInt ("total_gold") + delta);
		ShowTotals ();
	}

	public bool buyFromCash (int price)
	{
		if (PlayerPrefs.GetInt ("total_cash") < price)
			return false;
		UpdateCash (-price);
		return true;
	}

	public bool buyFromGold (int price)
	{
		if (PlayerPrefs.GetInt ("total_gold") < price)
			return false;
		UpdateGold (-price);
		return true;
	}

	public void UpdateEnergy (int used)
	{
		// Energy stays between 0 and 10 across UpdateEnergy and EnergyAdd: 3 minus 5 used stores
		// 0, and 8 plus 5 stores 10.
		PlayerPrefs.SetInt ("curr_energy", Mathf.Max (0, PlayerPrefs.GetInt ("curr_energy") - used));
		ShowTotals ();
	}

	public void EnergyAdd (int n)
	{
		PlayerPrefs.SetInt ("curr_energy", Mathf.Min (10, PlayerPrefs.GetInt ("curr_energy") + n));
		ShowTotals ();
	}

	public void PurchaseEnergy ()
	{
		GameObject pop = Instantiate (popup);
		pop.GetComponent<PopUp> ().setPopUp ("Buy Energy", "Get 1 Energy for 100 Cash?", "PURCHASE", "energyPurchase");
		pop.transform.SetParent (transform, false);
	}

	public void UpdateXP (int xp)
	{
		int total = PlayerPrefs.GetInt ("curr_xp") + xp;
		int need = nextTargetXp;
		// At most one level is gained per call: 80 saved plus 50 gained against 100 needed stores
		// the next level with 30 XP left over. need > 0 means a PlayerLevels was found, so the
		// lookup below has a target, and its Start reruns after the new level is saved.
		if (need > 0 && total >= need) {
			total -= need;
			PlayerPrefs.SetInt ("curr_lvl", currentLvl + 1);
			FindObjectOfType<PlayerLevels> ().Start ();
		}
		PlayerPrefs.SetInt ("curr_xp", total);
		ShowTotals ();
	}

	public void UpdateScore (int score)
	{
		PlayerPrefs.SetInt ("player_score", PlayerPrefs.GetInt ("player_score") + score);
	}
}
