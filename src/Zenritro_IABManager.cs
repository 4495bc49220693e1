/*
 * Drives Google Play in-app billing through the Prime31 plugin, using product IDs from
 * GameConfigs2018. Start validates the ID lists, marks one-time products in PlayerPrefs with an
 * "onetime" key, and initialises billing. The billingSupported event then queries inventory, which
 * caches prices and restores or finishes earlier purchases. One-time products are granted once and
 * remembered with a "given" key; other products are consumed first and granted when consumption
 * reports back. Every grant reaches the game as an InappSuccessCallBacks message sent on this
 * object. Listeners are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;


public class Zenritro_IABManager : MonoBehaviour
{
    /// <summary>
    /// Billing key passed to GoogleIAB.init in Start; set it before Start runs.
    /// </summary>
    public static string AndroidPublicKey = "";

    public static Zenritro_IABManager mee;


    void Awake()
    {
        mee = this;
    }

    void Start()
    {
        // These checks only toast and do not stop the rest of Start.
        if (GameConfigs2018.mee.inappIds_All == null || GameConfigs2018.mee.inappIds_All.Length == 0)
        {
            Zenritro_Utils2018.jarToast("Inaap IDs not added.!");
        }

        if (GameConfigs2018.mee.inappIds_All.Length < GameConfigs2018.mee.inappIds_Buy_OneTimeOnly.Length)
        {
            Zenritro_Utils2018.jarToast("All Inapps array should have all BuyOneTime ids");
        }


        // Each valid one-time ID gets the PlayerPrefs key id + "onetime" set to 1; later handlers
        // test only that the key exists, not its value. IDs that are empty or missing from
        // inappIds_All are skipped with a toast.
        for (int i = 0; i < GameConfigs2018.mee.inappIds_Buy_OneTimeOnly.Length; i++)
        {
            //------------- find in all indx
            if (System.Array.IndexOf(GameConfigs2018.mee.inappIds_All, GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i]) < 0
                || string.IsNullOrEmpty(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i]))
            {
                Zenritro_Utils2018.jarToast("inappIds_All not contain OneTime IDs or Empty IDs");
            }
            else
            {
                //--------- save as one time
                PlayerPrefs.SetInt(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[i] + "onetime", 1);
            }
        }

        // Billing starts only after the one-time keys are written, so purchase events can already
        // tell one-time products apart.
        GoogleIAB.init(AndroidPublicKey);
    }


    void OnEnable()
    {
        // These are static plugin events; OnDisable removes each one so a disabled or destroyed
        // manager stops receiving callbacks.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }


    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }


    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        // Chains init into an inventory query covering every configured ID.
        queryInventory();
    }

    public void queryInventory()
    {
        GoogleIAB.queryInventory(GameConfigs2018.mee.inappIds_All);
    }

    /// <summary>
    /// indx is a zero-based position in inappIds_All.
    /// </summary>
    public void BUY(int indx)
    {
        GoogleIAB.purchaseProduct(GameConfigs2018.mee.inappIds_All[indx], 2018);
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);

        Zenritro_Utils2018.jarToast("IAB billing support error=" + error);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        // Caches three PlayerPrefs strings per product: the display price under the bare product
        // ID, the currency code under id + "currency", and the micros amount under id + "amount".
        // For example, a price of 0.99 is stored as amount "990000".
        foreach (GoogleSkuInfo tempsku in skus)
        {
            PlayerPrefs.SetString(tempsku.productId, tempsku.price);
            PlayerPrefs.SetString(tempsku.productId + "currency", tempsku.priceCurrencyCode);
            PlayerPrefs.SetString(tempsku.productId + "amount", tempsku.priceAmountMicros.ToString());
        }

        // Owned one-time items not yet marked "given" are granted again through
        // purchaseSucceededEvent. Any other item still owned is consumed again, and its grant
        // comes from the consume events.
        foreach (GooglePurchase temppurc in purchases)
        {
            if (PlayerPrefs.HasKey(temppurc.productId + "onetime"))
            {
                if (!PlayerPrefs.HasKey(temppurc.productId + "given"))
                {
                    Zenritro_Utils2018.jarToast("Purchase restored..!");
                    purchaseSucceededEvent(temppurc);
                }
                // Called for every owned one-time product, whether or not it was just restored.
                InappButtonLocker.lockMyButton(temppurc.productId);
            }
            else
            {
                Zenritro_Utils2018.jarToast("last time failed consumable try again \n " + temppurc.productId, true);
                // Kept so consumePurchaseFailedEvent can still grant this item; with several
                // pending items, only the last one assigned is kept.
                temppurchaseToconsume = temppurc;
                GoogleIAB.consumeProduct(temppurc.productId);
            }
        }
        InappButtonLocker.lockMyButton(string.Empty);
    }


    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }


    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        // One-time products are granted at once and marked "given" so an inventory restore will
        // not grant them twice; other products wait for consumption.
        if (PlayerPrefs.HasKey(purchase.productId + "onetime"))
        {
            Zenritro_Utils2018.jarToast("Only One Time Buy", true);
            PlayerPrefs.SetInt(purchase.productId + "given", 1);
            SendMessage("InappSuccessCallBacks", purchase);
        }
        else
        {
            temppurchaseToconsume = purchase;
            GoogleIAB.consumeProduct(purchase.productId);
        }
    }


    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
    }

    /// <summary>
    /// The purchase whose consumption is in progress; cleared on success and read on failure.
    /// </summary>
    private GooglePurchase temppurchaseToconsume;
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
        temppurchaseToconsume = null;
        SendMessage("InappSuccessCallBacks", purchase);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
        Zenritro_Utils2018.jarToast("consumeFailed=" + error);
        if (temppurchaseToconsume != null)
        {
            // A failed consume still grants the purchase that was being consumed.
            SendMessage("InappSuccessCallBacks", temppurchaseToconsume);
        }

    }



    /// <summary>
    /// Grants a one-time product as if it had been bought, for unlocks from inside the game.
    /// Example: indexZeroBased 2 checks inappIds_Buy_OneTimeOnly[2] for the "onetime" key but
    /// builds the purchase from inappIds_All[2], so both arrays need the same product at that
    /// index.
    /// </summary>
    public static void AlreadyBoughtFromGame(int indexZeroBased)
    {

        if (indexZeroBased > -1 && indexZeroBased < GameConfigs2018.mee.inappIds_All.Length)
        {
            Debug.Log("AlreadyBoughtFromGame=" + GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[indexZeroBased]);
            if (PlayerPrefs.HasKey(GameConfigs2018.mee.inappIds_Buy_OneTimeOnly[indexZeroBased] + "onetime"))
            {
                GooglePurchase tempPurchase = new GooglePurchase(new Dictionary<string, object>());
                tempPurchase.productId = GameConfigs2018.mee.inappIds_All[indexZeroBased];
                PlayerPrefs.SetInt(tempPurchase.productId + "given", 1);
                // Set before the message, so the handler can read it during the synchronous
                // SendMessage call.
                GameConfigs2018.fromPromo = true;
                mee.SendMessage("InappSuccessCallBacks", tempPurchase);
            }
        }
        else
        {
            Zenritro_Utils2018.jarToast("Cannot unlock from game=" + indexZeroBased);
        }
    }

}
