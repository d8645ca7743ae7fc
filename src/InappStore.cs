/*
 * Fills the in-app store's pack cards with values and localized prices. Start finds the
 * GameController, shows the "CashPacks" panel, and schedules GetDataForItems three seconds later.
 * GetDataForItems loads the "CustomData/Inapp" text asset and hands its text to readingData.
 * readingData walks the XML's cash, gold, offer and featured groups, stores each pack's id and
 * value, writes the value into the matching UI entry, and copies the localized price of the store
 * product whose SKU equals the id. A pack's position in the XML is its index into the UI arrays,
 * so both must list packs in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
public class InappStore : MonoBehaviour
{
    /// <summary>
    /// readingData takes these counts from the XML, and each one sizes its pack array.
    /// </summary>
    int total_packs;
    int total_cash_packs;
    int total_featured_packs;
    int total_offer_packs;
    int total_gold_packs;
    public GameController GC;
    /// <summary>
    /// showPack switches these panels, matching each one by its GameObject name.
    /// </summary>
    public GameObject[] packs;
    public AudioClip clicksound;
    public void sounds()
    {
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            this.GetComponent<AudioSource>().PlayOneShot(clicksound);
        }
    }
    /// <summary>
    /// These cards are assigned in the Inspector. Entry j shows the j-th pack of its group in the
    /// XML, so an XML group longer than its array throws IndexOutOfRangeException at the first
    /// extra pack.
    /// </summary>
    [Header("\tCash Packs UI")]
    [Space(10f)]
    [Space(10f)]
    public cash_UI[] CashUI;
    [Space(10f)]
    [Space(10f)]
    [Header("\tGold Packs UI")]
    public gold_UI[] GoldUI;
    [Space(10f)]
    [Space(10f)]
    [Header("\tOffers Packs UI")]
    public offer_UI[] OfferUI;
    [Header("\tFeatured Packs UI")]
    [Space(10f)]
    [Space(10f)]
    public featured_UI[] FeaturedUI;

    /// <summary>
    /// These pack records are rebuilt whole each time readingData reads a group of that name.
    /// </summary>
    [Header("\tCash Packs")]
    [Space(10f)]
    [Space(10f)]
    cash_packs[] cash;
    [Space(10f)]
    [Space(10f)]
    [Header("\tGold Packs")]
    gold_packs[] gold;
    [Header("\tOffers Packs")]
    [Space(10f)]
    [Space(10f)]
    offer_packs[] offer;
    [Space(10f)]
    [Header("\tFeatured Packs")]
    [Space(10f)]
    featured_packs[] featured;

    public void Start()
    {
        GC = FindObjectOfType<GameController>();
        // The XML is read three seconds after Start rather than at once. Localized prices come
        // from the purchase manager's inventory as it stands at that moment, so products not yet
        // in it get no price text.
        Invoke("GetDataForItems", 3f);
        showPack("CashPacks");
    }

    void GetDataForItems()
    {
        // Resources.Load with "as TextAsset" yields null when the asset is missing or of another
        // type, and the .text access then throws.
        TextAsset textAsset = Resources.Load("CustomData/Inapp") as TextAsset;
        readingData(textAsset.text);
    }

    /// <summary>
    /// Activates the panel whose name equals the argument and deactivates every other one. An
    /// unknown name hides all panels.
    /// </summary>
    public void showPack(string name)
    {
        foreach (GameObject item in packs)
        {
            if (item.name == name)
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
        }
    }
    [System.Serializable]
    public class cash_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    [System.Serializable]
    public class gold_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    [System.Serializable]
    public class offer_UI
    {
        public Text UI_value;
        public Text UI_price;
    }
    [System.Serializable]
    public class featured_UI
    {
        public Text UI_value;
        public Text UI_price;
    }

    [System.Serializable]
    public class cash_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    [System.Serializable]
    public class gold_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    [System.Serializable]
    public class offer_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }
    [System.Serializable]
    public class featured_packs
    {
        public string _id { get; set; }
        public string _value { get; set; }
        public string _price { get; set; }
    }

    /// <summary>
    /// Treats the children of the document's last node's last child as pack groups, as in root,
    /// then container, then cash_packs, then pack elements holding id and value. The root,
    /// container and pack element names are not checked. Groups other than the four named ones are
    /// skipped, and pack children other than id and value are ignored.
    /// </summary>
    void readingData(string file)
    {
        XmlDocument doc = new XmlDocument();
        // Clearing XmlResolver stops the parser from fetching external resources, such as a DTD,
        // that the text references.
        doc.XmlResolver = null;
        doc.LoadXml(file);
        XmlNode allChild = doc.LastChild.LastChild;
        total_packs = allChild.ChildNodes.Count;
        for (int i = 0; i < total_packs; i++)
        {
            XmlNode pack = allChild.ChildNodes.Item(i);
            if (pack.Name == "cash_packs")
            {
                total_cash_packs = pack.ChildNodes.Count;
                // The array is sized from the XML count, while the UI array keeps its Inspector
                // length.
                cash = new cash_packs[total_cash_packs];
                for (int j = 0; j < total_cash_packs; j++)
                {
                    XmlNode item2 = pack.ChildNodes.Item(j);
                    // A pack's id and value may come in either order, and both are optional. A
                    // missing id leaves the card's price text as it was set in the scene.
                    int cash_packInfo = item2.ChildNodes.Count;
                    cash[j] = new cash_packs();
                    for (int k = 0; k < cash_packInfo; k++)
                    {
                        XmlNode info = item2.ChildNodes.Item(k);
                        if (info.Name == "id")
                        {
                            cash[j]._id = info.InnerText;
                            // Scans the purchase manager's product list for a SKU equal to this
                            // id. With no match the price text stays unchanged, and with several
                            // matches the last one wins.
                            foreach (GoogleProductTemplate googlePlayKey in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products)
                            {
                                if (cash[j]._id == googlePlayKey.SKU)
                                {
                                    CashUI[j].UI_price.text = googlePlayKey.LocalizedPrice;
                                }
                            }
                        }
                        else if (info.Name == "value")
                        {
                            // The value text is copied to the card exactly as written in the XML.
                            cash[j]._value = info.InnerText;
                            CashUI[j].UI_value.text = cash[j]._value;
                        }
                    }
                }
            }
            else
            if (pack.Name == "gold_packs")
            {
                // The gold, offer and featured groups repeat the cash steps with their own arrays
                // and UI entries.
                total_gold_packs = pack.ChildNodes.Count;
                gold = new gold_packs[total_gold_packs];
                for (int j = 0; j < total_gold_packs; j++)
                {
                    XmlNode item2 = pack.ChildNodes.Item(j);
                    int gold_packInfo = item2.ChildNodes.Count;
                    gold[j] = new gold_packs();
                    for (int k = 0; k < gold_packInfo; k++)
                    {
                        XmlNode info = item2.ChildNodes.Item(k);
                        if (info.Name == "id")
                        {
                            gold[j]._id = info.InnerText;
                            foreach (GoogleProductTemplate googlePlayKey in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products)
                            {
                                if (gold[j]._id == googlePlayKey.SKU)
                                {
                                    GoldUI[j].UI_price.text = googlePlayKey.LocalizedPrice;
                                }
                            }
                        }
                        else if (info.Name == "value")
                        {
                            gold[j]._value = info.InnerText;
                            GoldUI[j].UI_value.text = gold[j]._value;
                        }
                    }
                }
            }
            else
            if (pack.Name == "offer_packs")
            {
                total_offer_packs = pack.ChildNodes.Count;
                offer = new offer_packs[total_offer_packs];
                for (int j = 0; j < total_offer_packs; j++)
                {
                    XmlNode item2 = pack.ChildNodes.Item(j);
                    int offer_packInfo = item2.ChildNodes.Count;
                    offer[j] = new offer_packs();
                    for (int k = 0; k < offer_packInfo; k++)
                    {
                        XmlNode info = item2.ChildNodes.Item(k);
                        if (info.Name == "id")
                        {
                            offer[j]._id = info.InnerText;
                            foreach (GoogleProductTemplate googlePlayKey in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products)
                            {
                                if (offer[j]._id == googlePlayKey.SKU)
                                {
                                    OfferUI[j].UI_price.text = googlePlayKey.LocalizedPrice;
                                }
                            }
                        }
                        else if (info.Name == "value")
                        {
                            offer[j]._value = info.InnerText;
                            OfferUI[j].UI_value.text = offer[j]._value;
                        }
                    }
                }
            }
            else
            if (pack.Name == "featured_packs")
            {
                total_featured_packs = pack.ChildNodes.Count;
                featured = new featured_packs[total_featured_packs];
                for (int j = 0; j < total_featured_packs; j++)
                {
                    XmlNode item2 = pack.ChildNodes.Item(j);
                    int featured_packInfo = item2.ChildNodes.Count;
                    featured[j] = new featured_packs();
                    for (int k = 0; k < featured_packInfo; k++)
                    {
                        XmlNode info = item2.ChildNodes.Item(k);
                        if (info.Name == "id")
                        {
                            featured[j]._id = info.InnerText;
                            foreach (GoogleProductTemplate googlePlayKey in SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.Products)
                            {
                                if (featured[j]._id == googlePlayKey.SKU)
                                {
                                    FeaturedUI[j].UI_price.text = googlePlayKey.LocalizedPrice;
                                }
                            }
                        }
                        else if (info.Name == "value")
                        {
                            featured[j]._value = info.InnerText;
                            FeaturedUI[j].UI_value.text = featured[j]._value;
                        }
                    }
                }
            }
        }
    }
}
