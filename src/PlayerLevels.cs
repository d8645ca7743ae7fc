/*
 * Reads the bundled PlayerLevels XML at Start and scans its level entries for the element named
 * "xp_" plus the stored curr_lvl. From that element it copies xp_need into xpNeeded and
 * player_level into levelNo. The values are read only when readingData runs, so a later change to
 * curr_lvl is not reflected until it runs again.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class PlayerLevels : MonoBehaviour
{

    /// <summary>
    /// Re-reads the table from persistentDataPath + file + ".xml" when that file exists.
    /// </summary>
    void checkFileExists(string file)
    {
        if (System.IO.File.Exists(getPath(file) + ".xml"))
        {
            readingData(System.IO.File.ReadAllText(getPath(file) + ".xml"));
        }
    }
    string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }
    string GetiPhoneDocumentsPath()
    {

        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }
    private int size;
    public void Start()
    {

        TextAsset textAsset = (TextAsset)Resources.Load("CustomData/PlayerLevels");
        readingData(textAsset.text);
    }
    public int xpNeeded;
    public int levelNo;
    void readingData(string file)
    {


        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(file);
        XmlNode Item;
        XmlNode Levels = xmlDoc.LastChild.LastChild;
        int numOfLevels = Levels.ChildNodes.Count;

        for (int i = 0; i < numOfLevels; i++)
        {
            Item = Levels.ChildNodes.Item(i);
            // With curr_lvl 4, only the element named xp_4 is read; if none matches, xpNeeded and
            // levelNo keep their earlier values, 0 at first.
            if (Item.Name.Equals("xp_" + PlayerPrefs.GetInt("curr_lvl").ToString()))
            {
                int lengthItem = Item.ChildNodes.Count;
                for (int x = 0; x < lengthItem; x++)
                {

                    XmlNode CH = Item.ChildNodes.Item(x);

                    if (CH.Name == "xp_need")
                        xpNeeded = int.Parse(CH.InnerText);
                    else if (CH.Name == "player_level")
                        levelNo = int.Parse(CH.InnerText);
                }
            }


        }

    }

}
