using System;
using System.Net;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    [SerializeField]
    private ShopMenuControlHandler shopMenuControlHandler;
    [SerializeField]
    private GameObject iapLoadingBG;
    [SerializeField]
    private PopupCanvasManager popupCanvasManager;

    /// <summary>
    /// Awake sets this, so the most recently awakened instance wins.
    /// </summary>
    public static IAPManager Instance { get; set; }

    //Your products IDs.
    //products ID must be same in google play console
    public static string PRODUCT_PATIENTBOOSTER = "com.dradavan.minihospital.patientbooster";
    public static string PRODUCT_MARKETINGBOOSTER = "com.dradavan.minihospital.marketingbooster";
    public static string PRODUCT_COMBOPACK = "com.dradavan.minihospital.combo_pack";
    public static string PRODUCT_VENUS = "com.dradavan.minihospital.venus";
    public static string PRODUCT_ULTIMATEBREAKROOM = "com.dradavan.minihospital.ultimate_break_room";
    public static string PRODUCT_250Gems = "com.dradavan.minihospital.250gems";
    public static string PRODUCT_1500Gems = "com.dradavan.minihospital.1500gems";
    public static string PRODUCT_7500Gems = "com.dradavan.minihospital.7500gems";
    public static string PRODUCT_25000Gems = "com.dradavan.minihospital.25000gems";

    /// <summary>
    /// These are static so they outlive this component. A later instance then finds them set and
    /// skips initialising again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
        // OnInitialized fills both references asynchronously, so until then purchases fail with
        // "Not initialized".
        if (m_StoreController == null) { InitializePurchasing(); }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_PATIENTBOOSTER, ProductType.Consumable);
        builder.AddProduct(PRODUCT_MARKETINGBOOSTER, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COMBOPACK, ProductType.Consumable);
        builder.AddProduct(PRODUCT_VENUS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_ULTIMATEBREAKROOM, ProductType.Consumable);
        builder.AddProduct(PRODUCT_250Gems, ProductType.Consumable);
        builder.AddProduct(PRODUCT_1500Gems, ProductType.Consumable);
        builder.AddProduct(PRODUCT_7500Gems, ProductType.Consumable);
        // Every product is registered as consumable. Each must also be handled in ProcessPurchase,
        // or buying it grants nothing.
        builder.AddProduct(PRODUCT_25000Gems, ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    //This function will check whether IAP is initialize or not.
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyPatientBooster()
    {
        BuyProductID(PRODUCT_PATIENTBOOSTER);
    }

    public void BuyMarketingBooster()
    {
        BuyProductID(PRODUCT_MARKETINGBOOSTER);
    }

    public void BuyComboPack()
    {
        BuyProductID(PRODUCT_COMBOPACK);
    }

    public void BuyVenus()
    {
        BuyProductID(PRODUCT_VENUS);
    }

    public void BuyUltimateBreakRoom()
    {
        BuyProductID(PRODUCT_ULTIMATEBREAKROOM);
    }

    public void Buy250Gems()
    {
        BuyProductID(PRODUCT_250Gems);
    }

    public void Buy1500Gems()
    {
        BuyProductID(PRODUCT_1500Gems);
    }

    public void Buy7500Gems()
    {
        BuyProductID(PRODUCT_7500Gems);
    }

    public void Buy25000Gems()
    {
        BuyProductID(PRODUCT_25000Gems);
    }

    /// <summary>
    /// Every failure path hides iapLoadingBG. On success the overlay stays up until ProcessPurchase
    /// or OnPurchaseFailed hides it.
    /// </summary>
    void BuyProductID(string productId)
    {
        // The connectivity check is a blocking web request, so the frame waits until it returns.
        if (isOnline()) { 
            //If IAP service has been Initialized, purchase the product
            if (IsInitialized()) {
                // Lookup the product by target ID.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold.
                if (product != null && product.availableToPurchase) {
                    // InitiatePurchase is asynchronous; the outcome arrives in ProcessPurchase or
                    // OnPurchaseFailed.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product
                    m_StoreController.InitiatePurchase(product);
                } else {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    iapLoadingBG.SetActive(false);
                }
            } else {
                Debug.Log("BuyProductID FAIL. Not initialized.");
                iapLoadingBG.SetActive(false);
            }
        } else {
            //If not, show the connection error
            popupCanvasManager.ActivatePopupErrorBoxCanvas("Please check your connection.");
            iapLoadingBG.SetActive(false);
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP.
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // ... report the situation and stop restoring.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        // Any overlay already shown is hidden here, so a failed setup does not leave the screen
        // blocked.
        iapLoadingBG.SetActive(false);
    }

    /// <summary>
    /// Rewards are granted before this returns Complete, after which the store treats the purchase
    /// as finished and will not redeliver it.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        // Complete the purchase of the matching product.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_PATIENTBOOSTER, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchasePatientBooster();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_MARKETINGBOOSTER, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchaseMarketingBooster();
        }  else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COMBOPACK, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompleteComboPack();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_VENUS, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchaseVenus();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ULTIMATEBREAKROOM, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchaseUltimateBreakRoom();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_250Gems, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchase250Gems();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1500Gems, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchase1500Gems();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_7500Gems, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchase7500Gems();
        } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_25000Gems, StringComparison.Ordinal)) {
            shopMenuControlHandler.CompletePurchase25000Gems();
        } else {
            // An unrecognised product still falls through to Complete below, so it is closed
            // without any reward.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        //Disable the iap loading as it has done the process
        iapLoadingBG.SetActive(false);

        // Returning Complete means every granted reward must already be applied or saved by the
        // handler calls above.
        return PurchaseProcessingResult.Complete;
    }

    //Check if this device is online or not by using the first function
    private bool isOnline()
    {
        // Reachability is judged only by getting a response body; an empty string means offline.
        string html = GetHtmlFromUri("http://google.com");
        if (html == string.Empty)
        {
            return false;
        }
        return true;
    }

    //This function will open the url and return the html string that is in Url if there is any
    private string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        // A non-success status and any exception both return an empty string.
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document feel free to 
                        //adjust (probably stay under 300)
                        char[] cs = new char[80];
                        // Only the first 80 chars are read. The unread slots stay '\0', so a
                        // successful response always yields exactly 80 chars.
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        iapLoadingBG.SetActive(false);
        // The overlay is hidden before logging, so the UI unblocks whatever the failure reason.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
