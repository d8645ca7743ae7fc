/*
 * Starts in-app purchases of named products through an Android purchase manager singleton, once a
 * static payment helper has been initialised. Start and init both call the helper's init, and the
 * test purchase methods check its isInited flag before they call Purchase. PurchasePack turns a
 * pack name into a product id. If the inventory already lists that id as purchased it is consumed
 * through the helper; otherwise a purchase is started.
 */
using UnityEngine;
public class IAPs : MonoBehaviour
{
    void Start()
    {
        // Unity calls Start before the component's first frame, so the helper is initialised
        // without anyone having to call init.
        GPaymnetManagerExample.init();
    }

    void Update()
    {

    }

    /// <summary>
    /// Public, so it can be called again from outside the component. It does the same thing as
    /// Start.
    /// </summary>
    public void init()
    {
        GPaymnetManagerExample.init();
    }

    /// <summary>
    /// Buys Google Play's static test product, which always succeeds. Until the helper reports that
    /// it is initialised, this does nothing.
    /// </summary>
    public void TestPurchase()
    {
        if (GPaymnetManagerExample.isInited)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("android.test.purchased");
        }
    }

    public void Purchase_CoinPackOne()
    {
        if (GPaymnetManagerExample.isInited)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(" ");
        }
    }

    /// <summary>
    /// Same guard as TestPurchase, but it uses Google Play's static test id for an item that cannot
    /// be bought, to exercise the failure path.
    /// </summary>
    public void FailPurchase()
    {
        if (GPaymnetManagerExample.isInited)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("android.test.item_unavailable");
        }
    }

    /// <summary>
    /// The consume call only runs when the inventory lookup reports a purchase and the helper is
    /// initialised.
    /// </summary>
    public void ConsumeProduct()
    {
        if (GPaymnetManagerExample.isInited)
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(" "))
            {
                GPaymnetManagerExample.consume("android.test.purchased");
            }
        }
    }
    /// <summary>
    /// Names match exactly and are case-sensitive. Unknown names do nothing, and a null name throws
    /// at the first Equals call. Each branch either consumes or buys, never both, so an
    /// already-owned pack needs a second call to be bought again.
    /// </summary>
    public void PurchasePack(string name)
    {
        if (name.Equals("cashpack_1"))
        {
            // Example: for "cashpack_1", if "cp_1" is still in the inventory it is consumed rather
            // than bought; otherwise a purchase of "cp_1" starts.
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("cp_1"))
            {
                GPaymnetManagerExample.consume("cp_1");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("cp_1");
            }
        }
        else if (name.Equals("cashpack_2"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("cp_2"))
            {
                GPaymnetManagerExample.consume("cp_2");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("cp_2");
            }
        }
        else if (name.Equals("cashpack_3"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("cp_3"))
            {
                GPaymnetManagerExample.consume("cp_3");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("cp_3");
            }
        }
        else if (name.Equals("goldpack_1"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("gp_1"))
            {
                GPaymnetManagerExample.consume("gp_1");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("gp_1");
            }
        }
        else if (name.Equals("goldpack_2"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("gp_2"))
            {
                GPaymnetManagerExample.consume("gp_2");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("gp_2");
            }
        }
        else if (name.Equals("goldpack_3"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("gp_3"))
            {
                GPaymnetManagerExample.consume("gp_3");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("gp_3");
            }
        }
        else if (name.Equals("offerpack_1"))
        {
            // Offer packs use their pack name unchanged as the product id, unlike the cash and
            // gold packs, which map to shorter ids.
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("offerpack_1"))
            {
                GPaymnetManagerExample.consume("offerpack_1");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("offerpack_1");
            }
        }
        else if (name.Equals("offerpack_2"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("offerpack_2"))
            {
                GPaymnetManagerExample.consume("offerpack_2");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("offerpack_2");
            }
        }
        else if (name.Equals("offerpack_3"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("offerpack_3"))
            {
                GPaymnetManagerExample.consume("offerpack_3");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("offerpack_3");
            }
        }
        else if (name.Equals("removeads"))
        {
            // "removeads" maps to "remove_ads" and is always sent straight to Purchase. It has no
            // inventory check and no consume step, unlike the packs above.
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("remove_ads");
        }
    }
}
