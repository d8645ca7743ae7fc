/*
 * Loads two level tables from bundled XML into GameSeries[0] (rifle, shown as Sniper Series) and
 * GameSeries[1] (shotgun, shown as Assault Series), then fills the menu panel for the series that
 * PlayerPrefs marks as current. Each series keeps its current level in PlayerPrefs as a 1-based
 * number that is turned into a 0-based array index, so parsing in Start must finish before Load or
 * either DrawingUI method runs. Drawing a panel records its series in seriesName, and the
 * equipped-gun check enables or disables the play button. PlayGame then uses seriesName and the
 * same level index to copy that level's rewards into PlayerPrefs before spawning the loading
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.IO;

public class PlayModes : MonoBehaviour
{
    /// <summary>
    /// Level count of whichever series was parsed last; each reader overwrites it.
    /// </summary>
    private int size;
    public AudioClip click;
    /// <summary>
    /// Index 0 is filled and drawn as the rifle series and index 1 as the shotgun series, so the
    /// array needs at least two entries.
    /// </summary>
    public series[] GameSeries;
    public Button PlayGameBtn;
    public Sprite sunnyIcon, cloudyIcon;
    public Button SniperSeriesBtn, AssaultSeriesBtn;

    /// <summary>
    /// Per-series UI references and level data; the inspector sets the UI fields, while xp and the
    /// arrays under XML data are replaced with freshly sized arrays each time that series' XML is
    /// read.
    /// </summary>
    [Serializable]
    public class series
    {
        public enum type { Rifle, Shot_Gun };
        public type Series_type;

        public Text panel_title_series, panel_currentLevelText, panel_currentObjText, panel_currentCashRewardText, panel_currentGoldRewardText, panel_currentGunText;
        public Image weatherIcon, panel_currentGun;
        public Sprite[] myGuns;
        public Sprite equip, equiped;
        public Button equipBtn;
        public string weatherName;

        /// <summary>
        /// Experience reward per level, indexed like the other level arrays.
        /// </summary>
        public int[] xp;


        [HeaderAttribute("\tMain Button"), Space(10f)]
        public Text currentLevel_info;
        public Sprite[] normalBtn, pressedBtn;
        public Button mainButton;

        [HeaderAttribute("\tXML data"), Space(10f)]

        public int[] level_number;
        public string[] level_objectives;
        public int[] level_reward_cash;
        public int[] level_reward_gold;
        public string[] level_gun_type;
    }

 
    public GunStore GS;
    public GameController GC;
    /// <summary>
    /// Plays the click clip only when the Sounds preference is exactly "True"; an absent key reads
    /// as an empty string and stays silent.
    /// </summary>
    public void SoundsPlay()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }

    /// <summary>
    /// Seeds both series at level 1 on first run so every later GetInt(...) - 1 index starts at 0
    /// rather than -1.
    /// </summary>
    void Awake()
    {

        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);

        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
            PlayerPrefs.SetInt("CurrentShotgunLevel", 1);

        }

    }
    // Use this for initialization
    public void Start()
    {
        // Both bundled series are parsed before anything indexes their arrays; Resources.Load
        // returns null for a missing asset, and reading .text from it then throws.
        GS =   FindObjectOfType<GunStore>();
        GC = FindObjectOfType<GameController>();
        TextAsset textAsset = (TextAsset)Resources.Load("CustomData/RifleSeries");
        readingDataRifle(textAsset.text);

        TextAsset textAsset2 = (TextAsset)Resources.Load("CustomData/ShotgunSeries");
        readingDataShotgun(textAsset2.text);


        // Same first-run defaults as Awake, so the indexes used below stay valid even when Start
        // is called directly.
        if (!PlayerPrefs.HasKey("CurrentRifleLevel"))
        {
            PlayerPrefs.SetInt("CurrentRifleLevel", 1);
           
        }
        if (!PlayerPrefs.HasKey("CurrentShotgunLevel"))
        {
            PlayerPrefs.SetInt("CurrentShotgunLevel", 1);
           
        }
        print("Main Rifle " + PlayerPrefs.GetInt("CurrentRifleLevel"));
        print("Main Shotgun " + PlayerPrefs.GetInt("CurrentShotgunLevel"));
        print("Main " + PlayerPrefs.GetString("CurrentSeries"));
        print("shotgun  " + PlayerPrefs.GetString("current_shotgun"));
        print("rifle  " + PlayerPrefs.GetString("current_rifle"));

        // Defaults the selected series to rifle; seriesName starts from the stored choice and Load
        // then draws the matching panel.
        if (!PlayerPrefs.HasKey("CurrentSeries"))
        {
            PlayerPrefs.SetString("CurrentSeries", "rifle");
        }
        seriesName = PlayerPrefs.GetString("CurrentSeries");
        Load();
    }



    /// <summary>
    /// Replaces the rifle tables with an XML file from persistent storage when one exists at
    /// getPath(file) + ".xml"; nothing changes if it is absent.
    /// </summary>
    void checkFileExists_rifle(string file)
    {
        if (System.IO.File.Exists(getPath(file) + ".xml"))
        {
            readingDataRifle(System.IO.File.ReadAllText(getPath(file) + ".xml"));
        }

    }
    void checkFileExists_shotgun(string file)
    {
        if (System.IO.File.Exists(getPath(file) + ".xml"))
        {
            readingDataShotgun(System.IO.File.ReadAllText(getPath(file) + ".xml"));
        }

    }

    /// <summary>
    /// Appends name directly to persistentDataPath with no separator, so "/Rifle" lands inside that
    /// folder while "Rifle" is joined onto the folder name itself.
    /// </summary>
    string getPath(string name)
    {
        return Application.persistentDataPath + name;
    }
    /// <summary>
    /// Drops the last five characters of dataPath, then the last path segment, and appends
    /// /Documents; "/a/b/c/Data" becomes "/a/b/c", then "/a/b", then "/a/b/Documents".
    /// </summary>
    string GetiPhoneDocumentsPath()
    {

        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }


    /// <summary>
    /// Draws only the panel named in CurrentSeries; any value other than rifle or shotgun draws
    /// nothing and leaves seriesName as it was.
    /// </summary>
    public void Load()
    {
        if (PlayerPrefs.GetString("CurrentSeries").Equals("rifle"))
        {
            DrawingUI_rifle();
      
        }
        else if (PlayerPrefs.GetString("CurrentSeries").Equals("shotgun"))
        {
            DrawingUI_shotgun();
           
        }
    }
    /// <summary>
    /// Expects the level container to be the last child of the document's last node, with one child
    /// per level; child i of that container fills index i of every array.
    /// </summary>
    void readingDataRifle(string file)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(file);
        XmlNode Item;
        // The document's last node has to be the root element; a comment placed after the root
        // would become LastChild instead.
        XmlNode Level = xmlDoc.LastChild.LastChild;

        int numOfLevel = Level.ChildNodes.Count;
        size = numOfLevel;
        GameSeries[0].level_number = new int[size];
        GameSeries[0].level_objectives = new string[size];
        GameSeries[0].level_reward_cash = new int[size];
        GameSeries[0].level_reward_gold = new int[size];
        GameSeries[0].level_gun_type = new string[size];
        // Arrays are sized from the level count before filling, so a level that lacks a field
        // keeps 0 or null at its index.
        GameSeries[0].xp = new int[size];

        for (int i = 0; i < numOfLevel; i++)
        {

            Item = Level.ChildNodes.Item(i);
            int cntChild = Item.ChildNodes.Count;

            for (int x = 0; x < cntChild; x++)
            {

                XmlNode CH = Item.ChildNodes.Item(x);

                // Fields are matched by element name and unknown names are ignored; int.Parse
                // throws on text that is not an integer, which stops the load partway.
                if (CH.Name == "number")
                    GameSeries[0].level_number[i] = int.Parse(CH.InnerText);
                if (CH.Name == "objective")
                    GameSeries[0].level_objectives[i] = CH.InnerText;
                if (CH.Name == "reward_cash")
                    GameSeries[0].level_reward_cash[i] = int.Parse(CH.InnerText);
                if (CH.Name == "reward_gold")
                    GameSeries[0].level_reward_gold[i] = int.Parse(CH.InnerText);
                if (CH.Name == "gun")
                    GameSeries[0].level_gun_type[i] = CH.InnerText;
                // Weather is one value for the whole series, so the last level that has a weather
                // element sets it.
                if (CH.Name == "weather")
                    GameSeries[0].weatherName = CH.InnerText;
                if (CH.Name == "xp")
                    GameSeries[0].xp[i] = int.Parse(CH.InnerText);
            }
        }
    }
    /// <summary>
    /// Same click-sound check as SoundsPlay, for buttons wired to this method.
    /// </summary>
    public void BtnAction()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }

    /// <summary>
    /// Starts a level, or offers energy instead when curr_energy is zero or below.
    /// </summary>
    public void PlayGame()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
        AllAds al = FindObjectOfType<AllAds>();
        al.hideBanner();
        if (PlayerPrefs.GetInt("curr_energy") <= 0)
        {
            GC = FindObjectOfType<GameController>();
            GameObject popup = Instantiate(GC.popup);
            // The energyLowForPlay action is handled in PopUp.PopUpAction, which calls
            // GameController.PurchaseEnergy.
            popup.GetComponent<PopUp>().setPopUp("Low Energy", "Do you want to Fill energy? or wait for 15 minutes!", "PURCHASE", "energyLowForPlay");
            popup.gameObject.transform.SetParent(GC.gameObject.transform, false);
        }
        else
        {
            // Saves the series drawn last so Start and Load reopen it on the next menu visit.
            PlayerPrefs.SetString("CurrentSeries", seriesName);
            if (seriesName.Equals("rifle"))
            {
                // The stored level is 1-based: CurrentRifleLevel 3 reads index 2 of the reward and
                // xp arrays.
                PlayerPrefs.SetInt("CashReward", GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
                PlayerPrefs.SetInt("GoldReward", GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);
                PlayerPrefs.SetInt("XpReward", GameSeries[0].xp[PlayerPrefs.GetInt("CurrentRifleLevel") - 1]);


            }
            else if (seriesName.Equals("shotgun"))
            {
                PlayerPrefs.SetInt("CashReward", GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
                PlayerPrefs.SetInt("GoldReward", GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);
                PlayerPrefs.SetInt("XpReward", GameSeries[1].xp[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1]);

            }
            GC.UpdateEnergy(1);
            GameObject obj = Instantiate(LoadingObj);
            obj.GetComponent<Loading>().levelName("GamePlay");
            // SetParent with worldPositionStays false keeps the prefab's local layout under the
            // GameController object.
            obj.gameObject.transform.SetParent(GC.gameObject.transform, false);
            // Adds the seconds since this scene loaded to the running Timer total.
            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer")  + Time.timeSinceLevelLoad);
        }
    }

    /// <summary>
    /// Shows the current level as number/count: level_number 4 with 20 parsed levels gives "4/20",
    /// followed by that level's objective and rewards.
    /// </summary>
    public void DrawingUI_rifle()
    {
        GameSeries[0].panel_title_series.text = "Sniper Series";
        GameSeries[0].panel_currentLevelText.text = GameSeries[0].level_number[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString() + "/" + GameSeries[0].level_number.Length.ToString();
        GameSeries[0].currentLevel_info.text = GameSeries[0].level_number[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString() + "/" + GameSeries[0].level_number.Length.ToString();

        GameSeries[0].panel_currentObjText.text = GameSeries[0].level_objectives[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1];
        GameSeries[0].panel_currentCashRewardText.text = GameSeries[0].level_reward_cash[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString();
        GameSeries[0].panel_currentGoldRewardText.text = GameSeries[0].level_reward_gold[PlayerPrefs.GetInt("CurrentRifleLevel", 1) - 1].ToString();

        // Only sunny and cloudy change the icon; any other weather value leaves the previous
        // sprite.
        if (GameSeries[0].weatherName.Equals("sunny"))
        {
            GameSeries[0].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[0].weatherName.Equals("cloudy"))
        {
            GameSeries[0].weatherIcon.sprite = cloudyIcon;
        }
        seriesName = "rifle";
        // Looks for the gun sprite whose asset name equals the level's required gun; if none
        // matches, the gun panel, equip button and play button keep their previous state.
        foreach (Sprite gun in GameSeries[0].myGuns)
        {
            if (gun.name == GameSeries[0].level_gun_type[PlayerPrefs.GetInt("CurrentRifleLevel") - 1])
            {
                GameSeries[0].panel_currentGun.sprite = gun;
                GameSeries[0].panel_currentGunText.text = "Required " + GameSeries[0].level_gun_type[PlayerPrefs.GetInt("CurrentRifleLevel") - 1];

                // With a rifle equipped, the equip button shows the equipped sprite and play is
                // enabled; when current_rifle is "none", play is disabled and the required gun
                // name is kept in gunName.
                if (!PlayerPrefs.GetString("current_rifle").Equals("none"))
                {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equiped;
                    GameSeries[0].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else
                {
                    GameSeries[0].equipBtn.image.sprite = GameSeries[0].equip;
                    GameSeries[0].equipBtn.interactable = true;
                    gunName = gun.name;
                    PlayGameBtn.interactable = false;

                }
            }
        }
    }
    /// <summary>
    /// Same parsing as readingDataRifle, writing into GameSeries[1].
    /// </summary>
    void readingDataShotgun(string file)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(file);
        XmlNode Item;
        XmlNode Level = xmlDoc.LastChild.LastChild;

        int numOfLevel = Level.ChildNodes.Count;
        size = numOfLevel;
        GameSeries[1].level_number = new int[size];
        GameSeries[1].level_objectives = new string[size];
        GameSeries[1].level_reward_cash = new int[size];
        GameSeries[1].level_reward_gold = new int[size];
        GameSeries[1].level_gun_type = new string[size];
        GameSeries[1].xp = new int[size];


        for (int i = 0; i < numOfLevel; i++)
        {

            Item = Level.ChildNodes.Item(i);
            int cntChild = Item.ChildNodes.Count;

            for (int x = 0; x < cntChild; x++)
            {

                XmlNode CH = Item.ChildNodes.Item(x);

                if (CH.Name == "number")
                    GameSeries[1].level_number[i] = int.Parse(CH.InnerText);
                if (CH.Name == "objective")
                    GameSeries[1].level_objectives[i] = CH.InnerText;
                if (CH.Name == "reward_cash")
                    GameSeries[1].level_reward_cash[i] = int.Parse(CH.InnerText);
                if (CH.Name == "reward_gold")
                    GameSeries[1].level_reward_gold[i] = int.Parse(CH.InnerText);
                if (CH.Name == "gun")
                    GameSeries[1].level_gun_type[i] = CH.InnerText;
                if (CH.Name == "weather")
                    GameSeries[1].weatherName = CH.InnerText;
                if (CH.Name == "xp")
                    GameSeries[1].xp[i] = int.Parse(CH.InnerText);
            }
        }
    }

    /// <summary>
    /// Shotgun counterpart of DrawingUI_rifle; it reads CurrentShotgunLevel without a default and
    /// relies on Awake having set the key.
    /// </summary>
    public void DrawingUI_shotgun()
    {
        GameSeries[1].panel_title_series.text = "Assault Series";
        GameSeries[1].panel_currentLevelText.text = GameSeries[1].level_number[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString() + "/" + GameSeries[1].level_number.Length.ToString();
        GameSeries[1].currentLevel_info.text = GameSeries[1].level_number[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString() + "/" + GameSeries[1].level_number.Length.ToString();
        GameSeries[1].panel_currentObjText.text = GameSeries[1].level_objectives[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1];
        GameSeries[1].panel_currentCashRewardText.text = GameSeries[1].level_reward_cash[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString();
        GameSeries[1].panel_currentGoldRewardText.text = GameSeries[1].level_reward_gold[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1].ToString();

        if (GameSeries[1].weatherName.Equals("sunny"))
        {
            GameSeries[1].weatherIcon.sprite = sunnyIcon;
        }
        else if (GameSeries[1].weatherName.Equals("cloudy"))
        {
            GameSeries[1].weatherIcon.sprite = cloudyIcon;
        }
        seriesName = "shotgun";
        foreach (Sprite gun in GameSeries[1].myGuns)
        {
            if (gun.name == GameSeries[1].level_gun_type[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1])
            {
                GameSeries[1].panel_currentGun.sprite = gun;
                GameSeries[1].panel_currentGunText.text = "Required " + GameSeries[1].level_gun_type[PlayerPrefs.GetInt("CurrentShotgunLevel") - 1];
                // Same equip gating as the rifle panel, keyed on current_shotgun.
                if (!PlayerPrefs.GetString("current_shotgun").Equals("none"))
                {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equiped;
                    GameSeries[1].equipBtn.interactable = false;
                    PlayGameBtn.interactable = true;
                }
                else
                {
                    GameSeries[1].equipBtn.image.sprite = GameSeries[1].equip;
                    GameSeries[1].equipBtn.interactable = true;
                    gunName = gun.name;
                    PlayGameBtn.interactable = false;

                }
            }
        }
    }

    /// <summary>
    /// seriesName is the series whose panel was drawn last and decides which rewards PlayGame
    /// copies; gunName holds the required gun when none of this series is equipped.
    /// </summary>
    string gunName, seriesName;
    /// <summary>
    /// Prefab spawned by PlayGame and given the name GamePlay through levelName.
    /// </summary>
    public GameObject LoadingObj;
}
