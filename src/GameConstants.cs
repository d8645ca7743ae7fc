/*
 * Saves a daily mission status string and adds one to a stored contract count, both in
 * PlayerPrefs.
 */
using UnityEngine;

public static class GameConstants
{
	public static void setDailyMission (string status)
	{
		PlayerPrefs.SetString ("DailyMission", status);
	}

	public static void setGameContracts ()
	{
		PlayerPrefs.SetInt ("GameContracts", PlayerPrefs.GetInt ("GameContracts") + 1);
	}
}
