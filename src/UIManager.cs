/*
 * Prepares a level before play. It clamps the level to at least 1 and saves the series and level
 * choices in PlayerPrefs. It takes the target, count and time of the matching mission from the
 * Missions XML resource. Then it shows season, level and objective and calls PlayModes.Load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class UIManager : MonoBehaviour
{
	public Text seasonText, levelText, objectiveText;

	public void DrawUI (string season, string series, int level)
	{
		// With level 0, the level becomes 1, the key season + series + "_LevelComp" gets 2, and
		// the "_Level" key below then stores 1.
		if (level < 1) {
			level = 1;
			PlayerPrefs.SetInt (season + series + "_LevelComp", 2);
		}
		PlayerPrefs.SetString ("GPSeries", series);
		PlayerPrefs.SetInt (season + series + "_Level", level);
		PlayerPrefs.SetInt ("CurrentRifleLevel", level);
		PlayerPrefs.SetInt ("CurrentShotgunLevel", level);

		string objective = "";
		TextAsset textAsset = Resources.Load ("CustomData/Missions") as TextAsset;
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (textAsset.text);
		// A mission applies when its number equals the level. With several matches the last one's
		// values stay; with none, the objective is empty and the GP keys keep their earlier
		// values.
		foreach (XmlNode mission in xmlDoc.LastChild.LastChild.ChildNodes) {
			if (int.Parse (mission ["number"].InnerText) != level)
				continue;
			string target = mission ["target"].InnerText;
			PlayerPrefs.SetString ("GPTarget", target);
			PlayerPrefs.SetInt ("GP" + target, int.Parse (mission ["count"].InnerText));
			PlayerPrefs.SetFloat ("GPTime", int.Parse (mission ["time"].InnerText));
			objective = mission ["objective"].InnerText;
		}

		seasonText.text = season;
		levelText.text = "Level " + level.ToString ();
		objectiveText.text = objective;
		FindObjectOfType<PlayModes> ().Load ();
	}
}
