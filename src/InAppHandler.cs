using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class InAppHandler : MonoBehaviour {


    //InApp ID

    public const string InAppID_AdRemoval = "tsb.noads";

    // inApp ID's for to purchase Gold's
    public static bool ShouldQueryInventory = false;
    public static string[] InAppIDsGold = new string[] { "szsgems1",
                                                    "szsgems2",
                                                    "szsgems3" ,
                                                    "szsgems4" ,
                                                    "szsgems5" ,
                                                    "szsgems6" ,
                                                    "szsgems7" ,
                                                    "szsgems8"};



    // inApp ID's for to purchase Cash's
    public static string[] InAppIDsCash = new string[] { "szsgold1",
                                                    "szsgold2",
                                                    "szsgold3" ,
                                                    "szsgold4" ,
                                                    "szsgold5" ,
                                                    "szsgold6" ,
                                                    "szsgold7" ,
                                   "szsgold8"};


    // amount of gold delivered iin each inApp ID
    public static int[] GoldQuantities = new int[] { 30,
                                             40,
                                             80,
                                             160,
                                             250,
                                             450,
                                             700,
                                             1000,
                                            };


    // amount of cash delivered iin each inApp ID
    public static int[] CashQuantities = new int[] { 100,
                                             5520,
                                             11040,
                                             22080,
                                             34500,
                                             62100,
                                             96600,
                                             138000,
                                                    };

    // variable to store if Ads are disabled or not
    public static bool areAdsDisabled { get { return PreferenceManager.AdsRemoved; } set { PreferenceManager.AdsRemoved = value; } }

    private static bool initialized = false;

    private const string GooglePublicKey = "YOUR_GOOGLE_PUBLIC_KEY";

    /// <summary>
    /// Events start with an empty delegate so they can be invoked without a null check. Resets
    /// assign an empty delegate again for the same reason.
    /// </summary>
    public static event System.Action<bool> AdStatusRecieved = delegate { };

    public static event System.Action<int> CashPurchased = delegate { };

    public static event System.Action ContinuePurchased;

    public static event System.Action AirstrikePurchased;

    public static event System.Action InAppCanceled = delegate { };

    public static event System.Action InAppCompleted = delegate { };

    private bool doneInit = false;

    bool shownOnce = false;

    static InAppHandler instance;

    // A second copy (the scene loaded again) goes.
    void Awake()
    {
        // Keeps a single handler. Without this, each scene reload would add another instance and
        // double every billing callback.
        if (instance != null) { Destroy(gameObject); return; }
        instance = this;
    }

    //===============================
    public void Start()
    {       
        // Keeps the handler alive across scene loads so pending billing callbacks still find it.
        DontDestroyOnLoad(this);

        initialize();
    }

    //===============================
    public static void initialize()
    {
        // The static flag makes GoogleIAB.init run once per process, even if initialize is also
        // called from outside Start.
        if (initialized)
            return;
        initialized = true;
        GoogleIAB.init(GooglePublicKey);
    }

    //===============================
    void OnEnable()
    {
        // Each subscription is mirrored in OnDisable, so a disabled or destroyed handler stops
        // receiving billing events.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }

    //===============================
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
    }


    //===============================
    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    //===============================
    void OnDestroy()
    {

    }

    /// <summary>
    /// called when an item data request failed
    /// </summary>
    void itemDataRequestFailedEvent()
    {

    }


    /// <summary>
    /// called when a purchase updates request fails
    /// </summary>
    void purchaseUpdatesRequestFailedEvent()
    {

    }


    /// <summary>
    /// called when the Sdk is setup
    /// </summary>
    void onSdkAvailableEvent(bool isTestMode)
    {

    }


    /// <summary>
    /// called when a user id has been received
    /// </summary>
    void onGetUserIdResponseEvent(string userId)
    {

    }


    /// <summary>
    /// this is called when billing is supported
    /// </summary>
    void billingSupportedEvent()
    {
        ShouldQueryInventory = true;

        // Layout: gold ids first, then cash ids at InAppIDsGold.Length onward, 16 entries in all.
        // The ad removal id is not part of this query.
        string[] array = new string[ InAppIDsGold.Length + InAppIDsCash.Length ];

        InAppIDsGold.CopyTo(array ,0);

        InAppIDsCash.CopyTo(array,InAppIDsGold.Length);

        GoogleIAB.queryInventory(array);

    }
    /// <summary>
    /// this is called when billing not is not supported
    /// </summary>
    void billingNotSupportedEvent(string error)
    {
    }

    /// <summary>
    /// called when a purchase succeeds(for consumable purchases)
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {

    }




    /// <summary>
    /// this signals the completion of a queryInventory call and contains all the data the inventory
    /// contains: all purchased items as well as item details.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        for( int i =0 ; i < skus.Count ; i++ )
        {
            // Prices are keyed by productId; a repeated query overwrites earlier entries.
            Constants.InApp_PriceList[skus[i].productId] = skus[i].price;
        }

        for( int i = 0 ; i < purchases.Count ; i++)
        {
            GooglePurchase purchase = purchases[i];

            // Owned ad removal is applied locally without server verification. Every other owned
            // item goes to the server, and on success its amount is granted through
            // updateDataOnInAppSuccess.
            if(purchase.productId.Equals( InAppID_AdRemoval ))
            {
                AdStatusRecieved(true);
                areAdsDisabled = true;
            }
            else
            {
                verifyReceiptForAndroid(purchase.originalJson, purchase.signature);
            }

        }
    }


    /// <summary>
    /// called when the queryInventory method fails
    /// </summary>
    void queryInventoryFailedEvent(string error)
    {

        // Only reports false when no removal is stored, so a failed query never overrides a saved
        // removal.
        if(!areAdsDisabled)
        {
            AdStatusRecieved(false);
        }

    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        verifyReceiptForAndroid(purchaseData, signature);
    }

    public void verifyReceiptForAndroid(string purchaseData, string signature)
    {

        ServerCallHandler.VerifyInappPurchase(this, purchaseData, signature, (code, msg, sku) =>
        {
            // Items are granted only on a Success code. Any other code is logged, and neither
            // InAppCanceled nor InAppCompleted fires.
            if (code == ServerConstants.ResponceStatusCodes.Success)
            {                
                ServerCallHandler.PrintMessageInLog("Verification Success: " + msg);
                updateDataOnInAppSuccess(sku);
            }
            else
            {
                ServerCallHandler.PrintMessageInLog("Verification Failed: " + msg);
            }
        });
    }

    /// <summary>
    /// This is called when the transaction has been completed
    /// and delivers the purchased item to the user
    /// </summary>
    static void updateDataOnInAppSuccess(string purchase)
    {
        // Fires the completion listeners once, then resets both one-shot events to no-ops so
        // handlers attached for this purchase never fire for a later one.
        InAppCompleted();

        InAppCompleted = delegate {};
        InAppCanceled = delegate { };

        // The sku is matched against every list; an unknown sku grants nothing but has already
        // fired InAppCompleted.
        if (purchase.Equals(InAppID_AdRemoval))
        {
            AdStatusRecieved(true);
            areAdsDisabled = true;
        }

        // In case some inapp has been purchased


        for (int i = 0; i < InAppIDsGold.Length; i++)
        {
            // GoldQuantities is parallel to InAppIDsGold by index, e.g. "szsgems3" at index 2
            // grants 80. Both arrays must keep the same length and order.
            if (purchase.Equals(InAppIDsGold[i]))
            {
                ServerPreference.AddGold(GoldQuantities[i]);
                // CashPurchased also fires for gold, carrying the gold amount.
                CashPurchased(GoldQuantities[i]);
            }
        }

        for (int i = 0; i < InAppIDsCash.Length; i++)
        {
            // CashQuantities is parallel to InAppIDsCash, e.g. "szsgold2" at index 1 grants 5520.
            if (purchase.Equals(InAppIDsCash[i]))
            {
                ServerPreference.AddCash(CashQuantities[i]);
                CashPurchased(CashQuantities[i]);
            }
        }

    }



    /// <summary>
    /// this is called when a purchase fails.
    /// error will define the reason for the purchase failure
    /// </summary>
    void purchaseFailedEvent(string error, int toBeDealthLater)
    {
        // An already-owned item triggers a fresh inventory query, which routes owned items back
        // through verification.
        if (error.Contains("Item Already Owned"))
        {

            // Layout: ad removal at 0, gold ids at 1 to 8, cash ids from InAppIDsGold.Length + 1
            // onward.
            string[] array = new string[1 + InAppIDsGold.Length + InAppIDsCash.Length];

            array[0] = InAppID_AdRemoval;

            InAppIDsGold.CopyTo(array, 1);

            InAppIDsCash.CopyTo(array, InAppIDsGold.Length + 1);

            GoogleIAB.queryInventory(array);
        }
        else
        {
            // Any other failure notifies cancel listeners once, then clears them.
            InAppCanceled();
            InAppCanceled = delegate { };
            
        }

    }



    /// <summary>
    /// this is called when a consume call succeeds
    /// </summary>
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {

    }


    /// <summary>
    /// this is called when a consume call fails
    /// </summary>
    void consumePurchaseFailedEvent(string error)
    {

    }


    #region PurchesThings

    public static void Purchase_AdRemoval()
    {
        GoogleIAB.purchaseProduct(InAppID_AdRemoval);
    }

    /// <summary>
    /// This Method Purchase Gold, where int id is used to to get 
    /// key from InAppIDsGold's array
    /// </summary>
    /// <param name="id">Identifier.</param>
    public static void Purchase_Gold(int id)
    {
            // id indexes InAppIDsGold, valid from 0 to 7. The reward is granted only if the video
            // success callback runs; an out-of-range id throws inside that callback.
            SDK.GetInstence().ShowADVideo(() =>
            {
                updateDataOnInAppSuccess(InAppIDsGold[id]);
            },
            () =>
            {
                InAppCanceled();
                InAppCanceled = delegate { };
            });
        Debug.Log("看视频");
    }

    /// <summary>
    /// This Method Purchase Gold, where string id is key of
    /// InAppIDsGold's array
    /// </summary>
    /// <param name="id">Identifier.</param>
    public static void Purchase_Gold(string id)
    {

        // The string goes straight to updateDataOnInAppSuccess; an id matching no list grants
        // nothing.
        SDK.GetInstence().ShowADVideo(() =>
            {
                updateDataOnInAppSuccess(id);
            },
            () =>
            {
                InAppCanceled();
                InAppCanceled = delegate { };
            });
        Debug.Log("看视频");
    }

    /// <summary>
    /// This Method Purchase Cash, where int id is used to to get 
    /// key from InAppIDsCash's array
    /// </summary>
    /// <param name="id">Identifier.</param>
    public static void Purchase_Cash(int id)
    {
            // id indexes InAppIDsCash, valid from 0 to 7.
            SDK.GetInstence().ShowADVideo(() =>
            {
                updateDataOnInAppSuccess(InAppIDsCash[id]);
            },
            () =>
            {
                InAppCanceled();
                InAppCanceled = delegate { };
            });
        Debug.Log("看视频");
    }

    #endregion



    public static void RestorePurchases()
    {
        // Same layout as the query in purchaseFailedEvent: ad removal first, then gold, then cash.
        string[] array = new string[1 + InAppIDsGold.Length + InAppIDsCash.Length];

        array[0] = InAppID_AdRemoval;

        InAppIDsGold.CopyTo(array, 1);

        InAppIDsCash.CopyTo(array, InAppIDsGold.Length + 1);

        GoogleIAB.queryInventory(array);
    }



}
