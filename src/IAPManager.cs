using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using JsonFx;
using JsonFx.Json;

public class IAPManager : MonoSingleton<IAPManager> , IStoreListener
{
    //상품 리스트
    public enum PID_KIND
    {
        PID_gem_200        = 0,     // 원터치낚시 젬 200 (Consumable)
        PID_gem_400        = 1,     // 원터치낚시 젬 400 (Consumable)
        PID_gem_1200       = 2,     // 원터치낚시 젬 1200 (Consumable)
        PID_gem_2000       = 3,     // 원터치낚시 젬 2000 (Consumable)
        PID_gem_4000       = 4,     // 원터치낚시 젬 4000 (Consumable)
        PID_member30       = 5,     // 원터치낚시 일반멤버쉽 30일 (Consumable)
        PID_member7        = 6,     // 원터치낚시 일반멤버쉽 7일 (Consumable)
        PID_specialpack    = 7,     // 원터치낚시 스페셜팩 (Consumable)
        PID_megapack       = 8,     // 원터치낚시 메가팩 (Consumable)
        PID_itempack1      = 9,     // 원터치낚시 전설장비팩1 (Consumable)
        PID_itempack2      = 10,    // 원터치낚시 전설장비팩2 (Consumable)
    }
    /// <summary>
    /// Entries line up one-to-one with PID_KIND values, so (int)pid indexes this array; adding a
    /// product means extending the enum, this array, mPtype and mTempPrice together.
    /// </summary>
    public static string[] kProductID = new string[]{
        "com.norvemex.fk_kakao_200gem"
        , "com.norvemex.fk_kakao_400gem"
        , "com.norvemex.fk_kakao_1200gem"
        , "com.norvemex.fk_kakao_2000gem"
        , "com.norvemex.fk_kakao_4000gem"
        , "com.norvemex.fk_kakao_member30"
        , "com.norvemex.fk_kakao_member7"
        , "com.norvemex.fk_kakao_specialpack"
        , "com.norvemex.fk_kakao_megapack"
        , "com.norvemex.fk_kakao_itempack1"
        , "com.norvemex.fk_kakao_itempack2"
    }
    ;
    public enum PType { Consumable, Nonconsumable, Subscription }
    /// <summary>
    /// Must hold at least as many entries as kProductID, because InitializePurchasing reads
    /// mPtype[i] for every product ID.
    /// </summary>
    private PType[] mPtype = new PType[] {
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable,
         PType.Consumable
    }
    ;

    /// <summary>
    /// Static, so the controller survives scene changes and a second IAPManager instance still sees
    /// the initialized store.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Both arrays are indexed by PID_KIND and stay null until OnInitialized fills them from the
    /// store's product list.
    /// </summary>
    string[] mProductPrice = null;//원터치낚시 상품가격
    string[] mProductCurrency = null;

    //에디터상 테스트용 가격
    private string[] mTempPrice = new string[]
        {
            "₩5500",
            "₩11000",
            "₩33000",
            "₩55000",
            "₩110000",
            "₩22000",
            "₩5500",
            "₩33000",
            "₩110000",
            "₩11000",
            "₩33000"
        }
    ;

    private bool m_bBuyByAction;    // 구매타입. action, restore
    private bool m_bRestoreTransition;  // 구매복구 진행여부
    private bool m_bRestoreItem;    // 구매복구 성공여부

    void Awake()
    {
        m_bBuyByAction = false;
        m_bRestoreTransition = false;
        m_bRestoreItem = false;

        DontDestroyOnLoad(gameObject);
    }

    public void InitIAP()
    {
        // Guards against calling UnityPurchasing.Initialize more than once; InitializePurchasing
        // also checks IsInitialized itself.
        if (m_StoreController == null)
        {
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

        // Every product is registered under its own ID for all stores; no store-specific ID
        // mapping is added.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        for(int i = 0; i < kProductID.Length; i ++)
        {
            if(mPtype[i] == PType.Consumable)
            {
                builder.AddProduct(kProductID[i], ProductType.Consumable);
            }
            else if(mPtype[i] == PType.Nonconsumable)
            {
                builder.AddProduct(kProductID[i], ProductType.NonConsumable);
            }
            else if(mPtype[i] == PType.Subscription)
            {
                builder.AddProduct(kProductID[i], ProductType.Subscription);
            }
        }

        // Asynchronous: the result arrives later through OnInitialized or OnInitializeFailed, not
        // when this method returns.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    // 아이템 구매요청.
    public void BuyItem(PID_KIND pid)
    {
        // The flag is set before the purchase is known to start, so it stays true even if
        // BuyProductID returns without buying; ProcessPurchase clears it.
        m_bBuyByAction = true;

        // Buy the consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductID[(int)pid]);
    }

    void BuyProductID(string productId)
    {
        // Before initialization, or for an unknown or unavailable product, this returns silently
        // with no callback to the UI.
        if (IsInitialized())
        {
            // Look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    // 구매복구 요청.
    //
    // 모바일 게임에서 사용하는 상품의 종류는 크게 2가지
    // 1. 소모성 (Consumables)
    // > 복구안됨
    //
    // 2. 비소모성 (Non-Consumables)
    // 구매 또는 일부 플랫폼에서 복원할 수 있는 비소모성 유료 콘텐츠
    // 예를 들어, YouTube동영상, 전자책, 광고 제거, 게임 업그레이드 등이 존재 할 수 있다.
    // 이 상품은 구매 후 복원할 수 있다 (단, 구매가 된 이력이 없다면 복원할 수 없다) 
    public void RestorePurchases()
    {
        // Marks the flow as a restore rather than a player-triggered buy; m_bRestoreTransition
        // stays true until the Apple callback runs.
        m_bBuyByAction = false;
        m_bRestoreTransition = true;
        m_bRestoreItem = false;

        if (!IsInitialized())
        {
            m_bRestoreTransition = false;
            return;
        }

        // iOS and OSX App Store 에서만 수행하십쇼.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => 
            {
                // Runs for both success and failure, since the result flag is ignored; restored
                // products themselves arrive through ProcessPurchase.
                m_bRestoreTransition = false;
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            m_bRestoreTransition = false;
        }


    }




    //
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
    {
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        ProductCollection g_products = m_StoreController.products;
        Product[] prod = g_products.all;

        // Sized by the store's product count but filled by kProductID index, so prices are read
        // later by PID_KIND, not by store order.
        mProductPrice = new string[prod.Length];
        mProductCurrency = new string[prod.Length];

        // A product the store returns that is not in kProductID is skipped, and an ID the store
        // did not return leaves its slot null.
        for (int i = 0; i < prod.Length; i++)
        {
            for (int j = 0; j < kProductID.Length; j++)
            {
                if (prod[i].definition.id == kProductID[j])
                {
                    mProductPrice[j] = prod[i].metadata.localizedPriceString;
                    mProductCurrency[j] = prod[i].metadata.isoCurrencyCode;
                }
            }
        }
    }

 
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// 현재 상품 가격 검색
    public string GetPrice(PID_KIND pid)
    {
        string price = string.Empty;

        // In the editor the table prices are always used, even if the store has initialized.
        if (Application.isEditor)
        {
            price = mTempPrice[(int)pid];
        }

        else if(IsInitialized())
        {
            // Can return null when the store did not return metadata for this product.
            price = mProductPrice[(int)pid];
        }
        else
        {
            price = mTempPrice[(int)pid];
        }

        return price;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
    {
        bool valid = true;
        // Unity IAP's validation logic is only included on these platforms.
        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        // On Google Play, result has a single product ID.
        // On Apple stores, receipts contain multiple products.
        try
        {
            var result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            foreach (IPurchaseReceipt productReceipt in result)
            {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            // A receipt that fails validation reaches neither PurchaseSucc nor PurchaseFail, yet
            // is still reported as Complete below.
            valid = false;
        }

        if(valid)
        {
            // 실제 PID 인지 확인
            int indexPID = Array.IndexOf(kProductID, args.purchasedProduct.definition.id);
            // A product ID the game does not define is reported to the UI as a failure with a null
            // reason.
            if (indexPID > -1)
            {
                // 구매정보는....
                // > 가격, 기본통화, 제품ID (3개) 
                // 
                // 기술적정보 & 복구용도. 
                // > JSON 결제영수증 정보, 영수증시그니쳐 정보

                string info_price = args.purchasedProduct.metadata.localizedPrice.ToString();
                string info_ctype = args.purchasedProduct.metadata.isoCurrencyCode;
                string info_pidit = args.purchasedProduct.definition.id;

                // The receipt is a JSON wrapper whose "Payload" string is itself JSON holding
                // "json" and "signature"; a receipt without these keys throws here.
                Dictionary<String, object> objectRoot = JsonReader.Deserialize(args.purchasedProduct.receipt) as Dictionary<string, object>;
                string temp = objectRoot["Payload"].ToString();

                string info_jsonrc = string.Empty;
                string info_jsonsg = string.Empty;

                objectRoot = JsonReader.Deserialize(temp) as Dictionary<string, object>;
                info_jsonrc = objectRoot["json"].ToString();
                info_jsonsg = objectRoot["signature"].ToString();


                // ~전달된 데이터로...
                RF2UI_Control.instance().PurchaseSucc(args.purchasedProduct.definition.id, info_jsonrc, info_jsonsg, info_price, info_ctype, info_pidit);
            }
            else
            {
                // Title : 이상한 결제가 발생했다면 처리.
                // Massage : 게임에서 정의하지 않는 이상한 결제 정보
                RF2UI_Control.instance().PurchaseFail(null);

            }
        }

        //결과가 나온경우 아이템 구입요청 가부 스테이트 초기화 해줌
        m_bBuyByAction = false;
        // Complete tells Unity IAP the purchase is consumed, so it will not be delivered again on
        // the next start.
        return PurchaseProcessingResult.Complete;
    }   

    // 구매실패.
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
    {
        // Called for every failure, including a player cancel, with the reason passed as its enum
        // name.
        RF2UI_Control.instance().PurchaseFail(failureReason.ToString());
    }
    
    
}
