using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the consumable and non-consumable products.
    public static string kProductIDBlueGlove = "blueglove";
    public static string kProductIDRedGlove = "redglove";
    public static string kProductIDHint2 = "level2hint";
    public static string kProductIDHint3 = "level3hint";
    public static string kProductIDNoAds = "noads";
    public static string kProductIDStaminaPlus = "staminaplus";
    public static string kProductIDNoob = "noobpack";
    public static string kProductIDEconomy = "economypack";
    public static string kProductIDEconomy2 = "economypack2";
    public static string kProductIDEconomy3 = "economypack3";
    public static string kProductIDDeluxe = "deluxepack";
    public string powerinimi;
    public bool ostetaan = false;

    private static System.Action<bool> ha;

    public string[] s = new string[33];




    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing

            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());





        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(kProductIDStaminaPlus, ProductType.Consumable);
        builder.AddProduct(kProductIDBlueGlove, ProductType.Consumable);
        builder.AddProduct(kProductIDRedGlove, ProductType.Consumable);
        builder.AddProduct(kProductIDHint2, ProductType.Consumable);
        builder.AddProduct(kProductIDHint3, ProductType.Consumable);
        builder.AddProduct(kProductIDNoAds, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNoob, ProductType.NonConsumable);
        builder.AddProduct(kProductIDEconomy, ProductType.NonConsumable);
        builder.AddProduct(kProductIDEconomy2, ProductType.NonConsumable);
        builder.AddProduct(kProductIDEconomy3, ProductType.NonConsumable);
        builder.AddProduct(kProductIDDeluxe, ProductType.NonConsumable);
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }






    public void makeInfo()
    {
        s[0] = m_StoreController.products.WithID("noobpack").metadata.localizedTitle;
        s[1] = m_StoreController.products.WithID("noobpack").metadata.localizedPriceString;
        s[2] = m_StoreController.products.WithID("noobpack").metadata.localizedDescription;

        s[3] = m_StoreController.products.WithID("economypack").metadata.localizedTitle;
        s[4] = m_StoreController.products.WithID("economypack").metadata.localizedPriceString;
        s[5] = m_StoreController.products.WithID("economypack").metadata.localizedDescription;

        s[6] = m_StoreController.products.WithID("deluxepack").metadata.localizedTitle;
        s[7] = m_StoreController.products.WithID("deluxepack").metadata.localizedPriceString;
        s[8] = m_StoreController.products.WithID("deluxepack").metadata.localizedDescription;

        s[9] = m_StoreController.products.WithID("blueglove").metadata.localizedTitle;
        s[10] = m_StoreController.products.WithID("blueglove").metadata.localizedPriceString;
        s[11] = m_StoreController.products.WithID("blueglove").metadata.localizedDescription;

        s[12] = m_StoreController.products.WithID("redglove").metadata.localizedTitle;
        s[13] = m_StoreController.products.WithID("redglove").metadata.localizedPriceString;
        s[14] = m_StoreController.products.WithID("redglove").metadata.localizedDescription;

        s[15] = m_StoreController.products.WithID("staminaplus").metadata.localizedTitle;
        s[16] = m_StoreController.products.WithID("staminaplus").metadata.localizedPriceString;
        s[17] = m_StoreController.products.WithID("staminaplus").metadata.localizedDescription;

        s[18] = m_StoreController.products.WithID("level2hint").metadata.localizedTitle;
        s[19] = m_StoreController.products.WithID("level2hint").metadata.localizedPriceString;
        s[20] = m_StoreController.products.WithID("level2hint").metadata.localizedDescription;

        s[21] = m_StoreController.products.WithID("level3hint").metadata.localizedTitle;
        s[22] = m_StoreController.products.WithID("level3hint").metadata.localizedPriceString;
        s[23] = m_StoreController.products.WithID("level3hint").metadata.localizedDescription;

        s[24] = m_StoreController.products.WithID("noads").metadata.localizedTitle;
        s[25] = m_StoreController.products.WithID("noads").metadata.localizedPriceString;
        s[26] = m_StoreController.products.WithID("noads").metadata.localizedDescription;

        s[27] = m_StoreController.products.WithID("economypack2").metadata.localizedTitle;
        s[28] = m_StoreController.products.WithID("economypack2").metadata.localizedPriceString;
        s[29] = m_StoreController.products.WithID("economypack2").metadata.localizedDescription;

        s[30] = m_StoreController.products.WithID("economypack3").metadata.localizedTitle;
        s[31] = m_StoreController.products.WithID("economypack3").metadata.localizedPriceString;
        s[32] = m_StoreController.products.WithID("economypack3").metadata.localizedDescription;
    }


	public string GiveInfo(string name)
	{
		string info = "no info";
        if (name == "NoobPackProp")
        {
            info = s[0];
        } else if (name == "NoobPackPrice")
        {
            info = s[1];
        } else if (name == "NoobPackDescription")
        {
            info = s[2];
        }
        if (name == "EconomyPackProp")
        {
            info = s[3];
        }
        else if (name == "EconomyPackPrice")
        {
            info = s[4];
        }
        else if (name == "EconomyPackDescription")
        {
            info = s[5];
        }
        if (name == "DeluxePackProp")
        {
            info = s[6];
        }
        else if (name == "DeluxePackPrice")
        {
            info = s[7];
        }
        else if (name == "DeluxePackDescription")
        {
            info = s[8];
        }
        if (name == "BlueProp")
        {
            info = s[9];
        }
        else if (name == "BluePrice")
        {
            info = s[10];
        }
        else if (name == "BlueDescription")
        {
            info = s[11];
        }
        if (name == "RedProp")
        {
            info = s[12];
        }
        else if (name == "RedPrice")
        {
            info = s[13];
        }
        else if (name == "RedDescription")
        {
            info = s[14];
        }
        if (name == "StaminaProp")
        {
            info = s[15];
        }
        else if (name == "StaminaPrice")
        {
            info = s[16];
        }
        else if (name == "StaminaDescription")
        {
            info = s[17];
        }
        if (name == "Level2Prop")
        {
            info = s[18];
        }
        else if (name == "Level2Price")
        {
            info = s[19];
        }
        else if (name == "Level2Description")
        {
            info = s[20];
        }
        if (name == "Level3Prop")
        {
            info = s[21];
        }
        else if (name == "Level3Price")
        {
            info = s[22];
        }
        else if (name == "Level3Description")
        {
            info = s[23];
        }
        if (name == "NoAdsProp")
        {
            info = s[24];
        }
        else if (name == "NoAdsPrice")
        {
            info = s[25];
        }
        else if (name == "NoAdsDescription")
        {
            info = s[26];
        }
        if (name == "EconomyPack2Prop")
        {
            info = s[27];
        }
        else if (name == "EconomyPack2Price")
        {
            info = s[28];
        } else if (name == "EconomyPack2Description")
        {
            info = s[29];
        }
        if (name == "EconomyPack3Prop")
        {
            info = s[30];
        }
        else if (name == "EconomyPack3Price")
        {
            info = s[31];
        }
        else if (name == "EconomyPack3Description")
        {
            info = s[32];
        }
        return info;
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyBlueGlove()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDBlueGlove);
    }




    public void BuyRedGlove()
    {
        BuyProductID(kProductIDRedGlove);
    }

    public void BuyHint2()
    {
        BuyProductID(kProductIDHint2);
    }

    public void BuyHint3()
    {
        BuyProductID(kProductIDHint3);
    }

    public void BuyStamina()
    {
        BuyProductID(kProductIDStaminaPlus);
    }

    public void BuyNoob()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNoob);
    }

    public void BuyEconomy()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDEconomy);
    }

    public void BuyEconomy2()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDEconomy2);
    }

    public void BuyEconomy3()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDEconomy3);
    }

    public void BuyDeluxe()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDDeluxe);
    }

    public void BuyNoAds()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNoAds);
    }



    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            ostetaan = true;
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the product look-up failure situation
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                
            });

        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        makeInfo();

        if (controller.products.WithID("noobpack").hasReceipt)
        {
            print("Noobpack ostettu jo!");
            PlayerPrefs.SetInt("NoobPackBoolean", 1);
            PlayerPrefs.Save();
        } else if (!controller.products.WithID("noobpack").hasReceipt)
        {
            print("Ei vielä noobpackia! Ei hätää:)");
            PlayerPrefs.SetInt("NoobPackBoolean", 0);
            PlayerPrefs.Save();
        }
        if (controller.products.WithID("noads").hasReceipt)
        {
            PlayerPrefs.SetInt("Ads", 0);
            PlayerPrefs.Save();
            print("Poistetaan mainokset! no more ads");
        }
        else if (!controller.products.WithID("noads").hasReceipt)
        {
            print("mainokset jääköön");
            PlayerPrefs.SetInt("Ads", 1);
            PlayerPrefs.Save();
        }
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check inspector for further information.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        ostetaan = false;


        ShopScript skripsu = GameObject.Find("StorePopUp").GetComponent<ShopScript>();

        if (String.Equals(args.purchasedProduct.definition.id, kProductIDBlueGlove, StringComparison.Ordinal))
        {
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 1;
            hinnat[2] = 0;

            hinnat[3] = 0;

            hinnat[4] = 0;
            hinnat[5] = 0;

            hinnat[6] = 0;

            skripsu.AloitaAnnaOstokset(hinnat, 0);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDRedGlove, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 0;
            hinnat[2] = 1;

            hinnat[3] = 0;

            hinnat[4] = 0;
            hinnat[5] = 0;

            hinnat[6] = 0;

            skripsu.AloitaAnnaOstokset(hinnat, 0);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHint2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 0;
            hinnat[2] = 0;

            hinnat[3] = 0;

            hinnat[4] = 1;
            hinnat[5] = 0;

            hinnat[6] = 0;

            skripsu.AloitaAnnaOstokset(hinnat, 0);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDHint3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 0;
            hinnat[2] = 0;

            hinnat[3] = 0;

            hinnat[4] = 0;
            hinnat[5] = 1;

            hinnat[6] = 0;

            skripsu.AloitaAnnaOstokset(hinnat, 0);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDStaminaPlus, StringComparison.Ordinal))
        {
            
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(50);

            GameObject Parent;

            //Jos successpopup ei ole valmiiksi, ja storepopup on
            if (!GameObject.Find("SuccessPopUp") && GameObject.Find("StorePopUp"))
            {
                if(!GameObject.Find("NoStaminaPopUp"))
                {
                    

                    //luodaan parent = successpopup prefabi
                    if(SceneManager.GetActiveScene().name == "MainMenu")
                    {
                        Parent = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform) as GameObject;
                    } else
                    {
                        Parent = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform) as GameObject;
                    }
                    
                    Parent.GetComponent<ReviewScript>().powerupimage.sprite = GameObject.Find("StorePopUp").GetComponent<ShopScript>().spritusSanctus;
                    Parent.name = "SuccessPopUp";
                    Parent.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = powerinimi;
                    Parent.GetComponent<Animator>().SetTrigger("getu");

                    
                }

                if (GameObject.Find("NoStaminaPopUp"))
                {
                    Destroy(GameObject.Find("StorePopUp"), 1);
                    GameObject.Find("NoStaminaPopUp").GetComponent<ReviewScript>().GoDown();
                }
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNoAds, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Ads", 0);
            PlayerPrefs.Save();
            print("NO MORE ADS!");
            GameObject Parent;
            if (!GameObject.Find("SuccessPopUp"))
            {
                
                
                //luodaan parent = successpopup prefabi
                if (SceneManager.GetActiveScene().name == "MainMenu")
                {
                    Parent = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform) as GameObject;
                }
                else
                {
                    Parent = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform) as GameObject;
                }
                Parent.GetComponent<ReviewScript>().powerupimage.sprite = GameObject.Find("StorePopUp").GetComponent<ShopScript>().spritusSanctus;
                Parent.name = "SuccessPopUp";
                Parent.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = powerinimi;
                Parent.GetComponent<Animator>().SetTrigger("getu");
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNoob, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 2;
            hinnat[2] = 0;

            hinnat[3] = 0;

            hinnat[4] = 0;
            hinnat[5] = 0;

            hinnat[6] = 2000;
            GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(50);
            skripsu.AloitaAnnaOstokset(hinnat, 1);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDEconomy, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 0;
            hinnat[2] = 1;

            hinnat[3] = 0;

            hinnat[4] = 2;
            hinnat[5] = 1;

            hinnat[6] = 2000;

            skripsu.AloitaAnnaOstokset(hinnat, 2);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDEconomy2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 0;
            hinnat[2] = 0;

            hinnat[3] = 0;

            hinnat[4] = 0;
            hinnat[5] = 0; ;

            hinnat[6] = 10000;
            GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(100);
            skripsu.AloitaAnnaOstokset(hinnat, 3);
            
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDEconomy3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 1;
            hinnat[2] = 0;

            hinnat[3] = 0;

            hinnat[4] = 1;
            hinnat[5] = 0;

            hinnat[6] = 2000;
            PlayerPrefs.SetInt("Ads", 0);
            PlayerPrefs.Save();
            print("NO MORE ADS!");

            skripsu.AloitaAnnaOstokset(hinnat, 4);
            
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDDeluxe, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            int[] hinnat = new int[7];
            hinnat[0] = 0;
            hinnat[1] = 0;
            hinnat[2] = 1;

            hinnat[3] = 0;

            hinnat[4] = 2;
            hinnat[5] = 0;

            hinnat[6] = 0;
            GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(100);
            skripsu.AloitaAnnaOstokset(hinnat, 5);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }


        

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when that save is delayed.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));

        // apple restorepurchase
        if(failureReason == PurchaseFailureReason.DuplicateTransaction)
        {
            if(product.definition.storeSpecificId == "noads" || product.definition.storeSpecificId == "economypack3")
            {
                Debug.Log("NO MORE ADS!");
                PlayerPrefs.SetInt("Ads", 0);
                PlayerPrefs.Save();
            }
        }
    }
}
