/*
 * Runs a weapon shop screen. It looks up a gun's stats and price in the GameDataReader data, shows
 * them, and lets the player buy or equip that gun. Purchase and equip state is kept in
 * PlayerPrefs: each gun has a "<name>_status" key, and each category has an equipped-name key,
 * "Sniper_CurrentGunName" or "Rifle_CurrentGunName". Start seeds those keys, openGunType and
 * openGunName choose which gun to show, and getDataForGun fills the UI and records TypeOfGun, Name
 * and priceType. buyGun acts on those recorded fields, so getDataForGun must have run for the gun
 * on screen before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunStore : MonoBehaviour
{
    public AudioClip clicksound;
    /// <summary>
    /// Plays the click clip only when the "Sounds" preference is exactly "True". A missing key
    /// reads as an empty string, so no sound plays. It needs an AudioSource on this same object.
    /// </summary>
    public void sounds()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            this.GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }
    /// <summary>
    /// Start assigns this by searching the scene, which replaces any Inspector value. getDataForGun
    /// reads its AllGuns categories.
    /// </summary>
    public GameDataReader GunData;
    [Header("\tUI")]
    [Space(10f)]
    public Text CurrentGunName;
    public Text CurrentGunPrice;
    public Image priceIcon;
    public Sprite cashIcon, goldIcon;
    public Button buyBtn;
    public Sprite buySprite, equipSprite, equippedSprite;
    public GameObject RifleContent;
    public GameObject SniperContent;
    public GameController GC;
    /// <summary>
    /// getDataForGun sets this from the gun's PriceType. buyGun uses it to choose cash or gold
    /// payment, and any other value makes an unpurchased gun's purchase do nothing.
    /// </summary>
    public string priceType;
    /// <summary>
    /// Holds the same price text that is shown in CurrentGunPrice.
    /// </summary>
    public string priceOfGun;
    /// <summary>
    /// Name and TypeOfGun record the gun last passed to getDataForGun, and buyGun reads both.
    /// </summary>
    public string Name;
    public string TypeOfGun;
    [Space(10f)]
    [Header("\tUI Values")]
    public Image rangeBar;
    public Image clipBar;
    public Image accuracyBar;
    public Image damageBar;
    public Image GunImg;
    public Sprite[] SniperSprites;
    public Sprite[] RifleSprites;
    public Sprite selected;
    public Sprite unselected;
    public Button RifleGuns, SniperGuns;

    /// <summary>
    /// Sprite names double as gun names and key prefixes. Each one gets a "_status" key set to
    /// "unpurchased" only when the key is absent, so saved purchases survive restarts, e.g. "M
    /// 107_status".
    /// </summary>
    void Start()
    {
        GunData = FindObjectOfType<GameDataReader>();
        GC = FindObjectOfType<GameController>();
        foreach (Sprite sprite1 in SniperSprites)
        {
            if (!PlayerPrefs.HasKey(sprite1.name + "_status"))
                PlayerPrefs.SetString(sprite1.name + "_status", "unpurchased");
        }
        foreach (Sprite sprite2 in RifleSprites)
        {
            if (!PlayerPrefs.HasKey(sprite2.name + "_status"))
                PlayerPrefs.SetString(sprite2.name + "_status", "unpurchased");
        }
        // Seeds the equipped-name keys with "NAN", so a fresh save starts with no gun of either
        // category recorded as equipped, unless some gun is named exactly that.
        if (!PlayerPrefs.HasKey("Sniper_CurrentGunName"))
        {
            PlayerPrefs.SetString("Sniper_CurrentGunName", "NAN");
        }
        if (!PlayerPrefs.HasKey("Rifle_CurrentGunName"))
        {
            PlayerPrefs.SetString("Rifle_CurrentGunName", "NAN");
        }
        // Opens on the sniper tab's default gun. GunData must already have been found above for
        // this lookup to work.
        getDataForGun("Sniper", "M 107");
    }

    /// <summary>
    /// Stores the chosen tab in "CurrentGunType" and shows that tab's default gun. Any string other
    /// than "Sniper" or "Rifle" changes nothing.
    /// </summary>
    public void openGunType(string gunType)
    {
        if (gunType.Equals("Sniper"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Sniper");
            openGunName("M 107");
        }
        else if (gunType.Equals("Rifle"))
        {
            PlayerPrefs.SetString("CurrentGunType", "Rifle");
            openGunName("AK 47");
        }
    }

    /// <summary>
    /// Works out the category from which sprite array holds a sprite with this name. Snipers are
    /// checked first and return at once, so a name present in both arrays is shown as a sniper. A
    /// name in neither array leaves the display unchanged.
    /// </summary>
    public void openGunName(string gunName)
    {
        foreach (Sprite sprite1 in SniperSprites)
        {
            if (sprite1.name == gunName)
            {
                getDataForGun("Sniper", gunName);
                return;
            }
        }
        foreach (Sprite sprite2 in RifleSprites)
        {
            if (sprite2.name == gunName)
            {
                getDataForGun("Rifle", gunName);
            }
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Finds the category whose Name equals gunType, then the gun in it whose Name equals gunName,
    /// and copies that gun's name, price and stats into the UI. TypeOfGun and Name are stored
    /// before the search, so an unmatched name still changes what buyGun acts on while the screen
    /// keeps showing the previous gun.
    /// </summary>
    public void getDataForGun(string gunType, string gunName)
    {
        TypeOfGun = gunType;
        Name = gunName;
        for (int i = 0; i < GunData.AllGuns.Count; i++)
        {
            if (GunData.AllGuns[i].Name.Equals(gunType))
            {
                for (int j = 0; j < GunData.AllGuns[i].listOfGuns.Count; j++)
                {
                    if (GunData.AllGuns[i].listOfGuns[j].Name.Equals(gunName))
                    {
                        CurrentGunName.text = GunData.AllGuns[i].listOfGuns[j].Name;
                        CurrentGunPrice.text = GunData.AllGuns[i].listOfGuns[j].Price.ToString();
                        priceOfGun = GunData.AllGuns[i].listOfGuns[j].Price.ToString();
                        // A PriceType other than "cash" or "gold" leaves the previous icon in
                        // place.
                        if (GunData.AllGuns[i].listOfGuns[j].PriceType.Equals("cash"))
                            priceIcon.sprite = cashIcon;
                        else if (GunData.AllGuns[i].listOfGuns[j].PriceType.Equals("gold"))
                            priceIcon.sprite = goldIcon;
                        priceType = GunData.AllGuns[i].listOfGuns[j].PriceType;
                        // Stats are read on a 0 to 100 scale: a Range of 75 gives a fill of 75 *
                        // 1f / 100f = 0.75.
                        rangeBar.fillAmount = (GunData.AllGuns[i].listOfGuns[j].Range * 1f / 100f);
                        clipBar.fillAmount = (GunData.AllGuns[i].listOfGuns[j].Clip * 1f / 100f);
                        damageBar.fillAmount = (GunData.AllGuns[i].listOfGuns[j].Damage * 1f / 100f);
                        accuracyBar.fillAmount = (GunData.AllGuns[i].listOfGuns[j].Accuracy * 1f / 100f);

                        // Sets the gun image and picks the button sprite from saved state. It
                        // shows buy when the status is "unpurchased" and equipped when the
                        // category's equipped-name key matches this gun. Otherwise it shows equip,
                        // which covers both the "purchased" and "equiped" statuses.
                        if (TypeOfGun.Equals("Sniper"))
                        {
                            foreach (Sprite sprite1 in SniperSprites)
                            {
                                if (sprite1.name == Name)
                                {
                                    GunImg.sprite = sprite1;
                                    if (PlayerPrefs.GetString(sprite1.name + "_status") == "unpurchased")
                                        buyBtn.GetComponent<Image>().sprite = buySprite;
                                    else if (PlayerPrefs.GetString("Sniper_CurrentGunName") == CurrentGunName.text)
                                        buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                    else
                                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                                }
                            }
                        }
                        else
                        {
                            foreach (Sprite sprite2 in RifleSprites)
                            {
                                if (sprite2.name == Name)
                                {
                                    GunImg.sprite = sprite2;
                                    if (PlayerPrefs.GetString(sprite2.name + "_status") == "unpurchased")
                                        buyBtn.GetComponent<Image>().sprite = buySprite;
                                    else if (PlayerPrefs.GetString("Rifle_CurrentGunName") == CurrentGunName.text)
                                        buyBtn.GetComponent<Image>().sprite = equippedSprite;
                                    else
                                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts on the gun last loaded by getDataForGun. An unpurchased gun is paid for in its
    /// priceType currency, and an owned gun is equipped or reported as already equipped. The price
    /// is parsed from CurrentGunPrice.text with int.Parse, which throws on text that is not an
    /// integer.
    /// </summary>
    public void buyGun()
    {
        if (TypeOfGun.Equals("Sniper"))
        {
            if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
            {
                if (priceType.Equals("cash"))
                {
                    // The purchase goes ahead only when GameController's buyFromCash returns true.
                    // On success the status becomes "purchased", the category key such as
                    // "Sniper_Gun" is set to "Unlocked", and the button turns to equip.
                    if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject P1 = Instantiate(GC.popup);
                        P1.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        // Parenting under GC's object with worldPositionStays false keeps the
                        // popup's prefab-local layout inside that UI.
                        P1.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        PlayerPrefs.SetString(TypeOfGun+"_Gun", "Unlocked");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                    }
                    else
                    {
                        // On failure nothing is written to PlayerPrefs; a named popup reports the
                        // shortfall and the button stays on buy.
                        GameObject P2 = Instantiate(GC.popup);
                        P2.name = "NotEnoughCash";
                        P2.GetComponent<PopUp>().setPopUp("Insufficient Cash", "Get contracts and earn more cash", "OK", "ok");
                        P2.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
                else if (priceType.Equals("gold"))
                {
                    if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject P1 = Instantiate(GC.popup);
                        P1.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        P1.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    }
                    else
                    {
                        GameObject P2 = Instantiate(GC.popup);
                        P2.name = "NotEnoughGold";
                        P2.GetComponent<PopUp>().setPopUp("Insufficient Gold", "Get contracts and earn more cash", "OK", "ok");
                        P2.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
            }
            else 
            {
                // For an owned gun: if it is the recorded sniper, only a popup is shown; otherwise
                // it becomes the equipped sniper.
                if (PlayerPrefs.GetString("Sniper_CurrentGunName") == CurrentGunName.text)
                {
                    GameObject P1 = Instantiate(GC.popup);
                    P1.name = "equiped";
                    P1.GetComponent<PopUp>().setPopUp("Already Equiped", CurrentGunName.text + " is already equiped", "OK", "ok");
                    P1.gameObject.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                }
                else
                {
                    // Only the newly equipped gun's status and the category key are written here,
                    // and the previous gun's status key is left as it was. getDataForGun decides
                    // "equipped" from the category key, not from the status.
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                    PlayerPrefs.SetString("Sniper_CurrentGunName", CurrentGunName.text);
                }
            }
        }
        else if (TypeOfGun.Equals("Rifle"))
        {
            // The rifle branch follows the same steps as the sniper one, using
            // "Rifle_CurrentGunName" as the equipped key.
            if (PlayerPrefs.GetString(Name + "_status") == "unpurchased")
            {
                if (priceType.Equals("cash"))
                {
                    if (GC.buyFromCash(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject P2 = Instantiate(GC.popup);
                        P2.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        P2.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        PlayerPrefs.SetString(TypeOfGun+"_Gun", "Unlocked");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                    }
                    else
                    {
                        GameObject P3 = Instantiate(GC.popup);
                        P3.name = "NotEnoughCash";
                        P3.GetComponent<PopUp>().setPopUp("Insufficient Cash", "Get contracts and earn more cash", "OK", "ok");
                        P3.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
                else if (priceType.Equals("gold"))
                {
                    if (GC.buyFromGold(int.Parse(CurrentGunPrice.text)))
                    {
                        GameObject P1 = Instantiate(GC.popup);
                        P1.GetComponent<PopUp>().setPopUp("Congratulations!", "You have successfully purchased\n" + CurrentGunName.text, "OK", "ok");
                        P1.transform.SetParent(GC.gameObject.transform, false);
                        PlayerPrefs.SetString(CurrentGunName.text + "_status", "purchased");
                        buyBtn.GetComponent<Image>().sprite = equipSprite;
                        PlayerPrefs.SetString(TypeOfGun + "_Gun", "Unlocked");
                    }
                    else
                    {
                        GameObject P2 = Instantiate(GC.popup);
                        P2.name = "NotEnoughGold";
                        P2.GetComponent<PopUp>().setPopUp("Insufficient Gold", "Get contracts and earn more cash", "OK", "ok");
                        P2.gameObject.transform.SetParent(GC.gameObject.transform, false);
                        buyBtn.GetComponent<Image>().sprite = buySprite;
                    }
                }
            }
            else
            {
                if (PlayerPrefs.GetString("Rifle_CurrentGunName") == CurrentGunName.text)
                {
                    GameObject P1 = Instantiate(GC.popup);
                    P1.name = "NotEnoughGold";
                    P1.GetComponent<PopUp>().setPopUp("Already Equiped", CurrentGunName.text + " is already equiped", "OK", "ok");
                    P1.gameObject.transform.SetParent(GC.gameObject.transform, false);
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                }
                else
                {
                    PlayerPrefs.SetString(CurrentGunName.text + "_status", "equiped");
                    buyBtn.GetComponent<Image>().sprite = equippedSprite;
                    PlayerPrefs.SetString("Rifle_CurrentGunName", CurrentGunName.text);
                }
            }
        }
    }
}
