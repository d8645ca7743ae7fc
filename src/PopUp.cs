/*
 * Drives one dialog: setPopUp fills the title, message and button text and stores an action
 * string. Pressing the button plays a click and branches on that string to run a game operation.
 * Most branches then destroy the dialog, a few replace it with a new popup, and one rewrites it in
 * place.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopUp : MonoBehaviour
{
    public AudioClip clicked, popupSound;

    /// <summary>
    /// Plays the popup sound on appear, subject to the same Sounds preference check.
    /// </summary>
    void Start()
    {
        Sound(popupSound);
    }

    void Sound(AudioClip aud)
    {
        if (PlayerPrefs.GetString ("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(aud);
        }

    }
    public Text title, msg, buttonText;
    public string action;
    /// <summary>
    /// Can be called again on a live popup to repurpose it, as the energyPurchase branch does.
    /// </summary>
    public void setPopUp(string label, string des, string btnText, string act)
    {
        action = act;
        title.text = label;
        msg.text = des;
        buttonText.text = btnText;
    }
	public void PopUpAction ()
    {
        Sound(clicked);
        // Quitting launches a notification and stores the current time as a DateTime.ToBinary
        // string under NowDate before closing.
        if (action.Equals("quit"))
        {
            FindObjectOfType<NotificationManager>().LaunchNotification();
            PlayerPrefs.SetString("NowDate", DateTime.Now.ToBinary().ToString());
            closePopUp();
            Application.Quit();
        }
        else if (action.Equals("review"))
        {
            // Marks the review as done, then opens the store page built from the app's bundle
            // identifier.
            PlayerPrefs.SetString("Review", "Done");
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
            closePopUp();
        }
        else if (action.Equals("RewardedVideo"))
        {

            AllAds.Instance.RandomIncentivizedAdsShow();
            closePopUp();
        }
        else if (action.Equals("energyLowForPlay"))
        {
            FindObjectOfType<GameController>().PurchaseEnergy();
            closePopUp();
        }
        else if (action.Equals("hint"))
        {
            PlayerPrefs.SetString("Hint", "Done");
            closePopUp();
        }
        else if(action.Equals("sens"))
        {
            FindObjectOfType<GamePlayController>().setPauseStatus(false);
            closePopUp();
        }
        else if(action.Equals("ok"))
        {
            closePopUp();
        }else if (action.Equals("energyPurchase"))
        {
            // Costs 100 cash: with energy already at 10 or more the same popup turns into an OK
            // notice, otherwise one energy is added. With under 100 cash nothing happens and the
            // popup stays open.
            if (PlayerPrefs.GetInt("total_cash") >= 100)
            {
                if (PlayerPrefs.GetInt("curr_energy") >= 10)
                {
                    setPopUp("Energy FULL", "Enjoy your hunt!", "OK", "ok");


                }
                else
                {
                    FindObjectOfType<GameController>().UpdateCash(-100);
                    FindObjectOfType<GameController>().EnergyAdd(1);
                    closePopUp();
                }
            }
        }
        else if(action.Equals("nogold"))
        {
            FindObjectOfType<GameController>().OpenMenu("GameStore");
            FindObjectOfType<InappStore>().showPack("GoldPacks");
            closePopUp();
        }
        else if (action.Equals("addreward"))
        {
            FindObjectOfType<GameController>().UpdateCash(100);
            closePopUp();
        }
        else if (action.Equals("nocash"))
        {
            FindObjectOfType<GameController>().OpenMenu("GameStore");
            FindObjectOfType<InappStore>().showPack("CashPacks");
            closePopUp();
        }else if (action.Equals("purchaseSeasonAutumn"))
        {
            // Unlocks the season for 200 gold; without enough gold it opens a nogold popup, which
            // leads to the store's gold packs, and closes this one.
            if (PlayerPrefs.GetInt("total_gold") >= 200)
            {
                FindObjectOfType<GameController>().UpdateGold(-200);

                PlayerPrefs.SetString("autumn", "unlocked");
                closePopUp();
            }
            else
            {
                GameObject newPop = Instantiate(FindObjectOfType<GameController>().popup);
                newPop.GetComponent<PopUp>().setPopUp("Not Enough Gold", "Do you want to purchase Gold packs?", "YES", "nogold");
                newPop.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);

                closePopUp();

            }
        }else if (action.Equals("purchaseSeasonSnow"))
        {
            if (PlayerPrefs.GetInt("total_gold") >= 200)
            {
                FindObjectOfType<GameController>().UpdateGold(-200);
                
                PlayerPrefs.SetString("snow", "unlocked");
                closePopUp();
            }
            else
            {
                GameObject newPop = Instantiate(FindObjectOfType<GameController>().popup);
                newPop.GetComponent<PopUp>().setPopUp("Not Enough Gold", "Do you want to purchase Gold packs?", "YES", "nogold");
                newPop.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);

                closePopUp();

            }
        }else if (action.Equals("addcash200"))
        {
            // Each addcash action grants its amount and sets Login to NotDone.
            FindObjectOfType<GameController>().UpdateCash(200);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if (action.Equals("addcash400"))
        {
            FindObjectOfType<GameController>().UpdateCash(400);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if (action.Equals("addcash600"))
        {
            FindObjectOfType<GameController>().UpdateCash(600);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if (action.Equals("addcash800"))
        {
            FindObjectOfType<GameController>().UpdateCash(800);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if (action.Equals("addcash1000"))
        {
            FindObjectOfType<GameController>().UpdateCash(1000);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if (action.Equals("addcash1200"))
        {
            FindObjectOfType<GameController>().UpdateCash(1200);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if (action.Equals("addcash1400"))
        {
            FindObjectOfType<GameController>().UpdateCash(1400);
            PlayerPrefs.SetString("Login", "NotDone");
            closePopUp();
        }
        else if(action.Equals("AK 47") || action.Equals("M 16") || action.Equals("HK MP5") || action.Equals("M 107") || action.Equals("MK 11") || action.Equals("M4A 1"))
        {
            FindObjectOfType<GameController>().OpenMenu("GunStore");
            FindObjectOfType<GunStore>().openGunName(action);
            closePopUp();
        }
        
    }
    /// <summary>
    /// For sens the pause is cleared here as well, so closing by any route resumes play.
    /// </summary>
    public void closePopUp()
    {
        if(action.Equals("sens"))
        {
            FindObjectOfType<GamePlayController>().setPauseStatus(false);
            Destroy(this.gameObject);
        }
        else
        Destroy(this.gameObject);

    }
}
