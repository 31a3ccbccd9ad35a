/*
 * Defines the request and response shapes for the bucks shop and the gear list. Each request
 * constructor copies the store version, event flag and pending purchase fields from the
 * RechargePurchase singleton at construction time. Those fields must therefore hold the current
 * purchase before the object is built. The 8001, 8002 and 8006 requests differ mainly in where the
 * receipt data comes from and which field carries it. Each result wraps an inner data object, and
 * Result_6015's rows are what BucksShopItem.SetInfo renders.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Sends only the client's cached store version and event flag.
/// </summary>
public class Json_6015 : UnityJsonDataHeader
{
    public int storeVer;
    public int eventFlag;

    public Json_6015()
    {
        storeVer = RechargePurchase.Instance.storeVer;
        eventFlag = RechargePurchase.Instance.eventFlag;
    }
}

public class Json_6017 : UnityJsonDataHeader
{
    public int storeVer;
    public int eventFlag;
    public int productID;
    public int tabID;

    public Json_6017()
    {
        storeVer = RechargePurchase.Instance.storeVer;
        eventFlag = RechargePurchase.Instance.eventFlag;
        // This request reads Purchase_productID and Purchase_tapID, a separate pair from the miBuy
        // fields that the 8001, 8002 and 8006 requests read.
        productID = RechargePurchase.Instance.Purchase_productID;
        tabID = RechargePurchase.Instance.Purchase_tapID;

    }
}

public class Json_8001 : UnityJsonDataHeader
{
    public int storeVer;
    public int eventFlag;
    public int productID;
    public int tabID;
    public int charge;
    public string chargeCode;
    public string chargeStr;
    public string receiptdata;
    public string signdata;
    /// <summary>
    /// The constructor never assigns this field, so it stays 0 unless the caller sets it after
    /// construction.
    /// </summary>
    public int today;
    public string playerId;
    public string currency;
    public string price;
    public string contryISO;

    public Json_8001()
    {
        storeVer = RechargePurchase.Instance.storeVer;
        eventFlag = RechargePurchase.Instance.eventFlag;
        productID = RechargePurchase.Instance.miBuyProductID;
        tabID = RechargePurchase.Instance.miBuyTabID;
        charge = RechargePurchase.Instance.miBuyPrice;
        chargeCode = RechargePurchase.Instance.msBuyChargeCode;
        chargeStr = RechargePurchase.Instance.msBuyName;
        receiptdata = RechargePurchase.Instance.msBuyReceiptdata;
        signdata = RechargePurchase.Instance.Signdata;
        // The player id and country code come from the KakaoManager singleton, not from
        // RechargePurchase.
        playerId = MonoSingleton<KakaoManager>.Instance.GetPlayerIDNoneIDP();
        currency = RechargePurchase.Instance.msBuyCurrencyCode;
        price = RechargePurchase.Instance.msBuyPriceLocal;
        contryISO = MonoSingleton<KakaoManager>.Instance.GetContryCode();
    }
}

public class Json_8002 : UnityJsonDataHeader
{
    public int storeVer;
    public int eventFlag;
    public int productID;
    public int tabID;
    public int charge;
    public string chargeCode;
    public string chargeStr;
    public string receiptdata;
    public string tid;
    public int today;
    public string playerId;
    public string currency;
    public string price;
    public string contryISO;
    public string product_id;

    public Json_8002()
    {
        storeVer = RechargePurchase.Instance.storeVer;
        eventFlag = RechargePurchase.Instance.eventFlag;
        productID = RechargePurchase.Instance.miBuyProductID;
        tabID = RechargePurchase.Instance.miBuyTabID;
        charge = RechargePurchase.Instance.miBuyPrice;
        chargeCode = RechargePurchase.Instance.msBuyChargeCode;
        chargeStr = RechargePurchase.Instance.msBuyName;
        receiptdata = RechargePurchase.Instance.msBuyReceiptdata;
        // Here Signdata is sent under the name tid rather than signdata.
        tid = RechargePurchase.Instance.Signdata;
        playerId = MonoSingleton<KakaoManager>.Instance.GetPlayerIDNoneIDP();
        currency = RechargePurchase.Instance.msBuyCurrencyCode;
        price = RechargePurchase.Instance.msBuyPriceLocal;
        contryISO = MonoSingleton<KakaoManager>.Instance.GetContryCode();
        // The string store product id travels alongside the integer productID.
        product_id = RechargePurchase.Instance.msBuyProductID;
    }
}

public class Json_8006 : UnityJsonDataHeader
{
    public int storeVer;
    public int eventFlag;
    public int productID;
    public int tabID;
    public int charge;
    public string chargeCode;
    public string chargeStr;
    public string txid;
    public string appid;
    public string signdata;
    public int today;
    public string playerId;
    public string currency;
    public string price;
    public string contryISO;

    public Json_8006()
    {

        storeVer = RechargePurchase.Instance.storeVer;
        eventFlag = RechargePurchase.Instance.eventFlag;
        productID = RechargePurchase.Instance.miBuyProductID;
        tabID = RechargePurchase.Instance.miBuyTabID;
        charge = RechargePurchase.Instance.miBuyPrice;
        // The item id, name, transaction id, app id and receipt come from the IapSample singleton
        // instead of RechargePurchase.
        chargeCode = MonoSingleton<IapSample>.Instance.getBuyItemID();
        chargeStr = MonoSingleton<IapSample>.Instance.getBuyItemName();
        txid = MonoSingleton<IapSample>.Instance.getBuyTxid();
        appid = MonoSingleton<IapSample>.Instance.getAppID();
        signdata = MonoSingleton<IapSample>.Instance.getBuyReceipt();
        playerId = MonoSingleton<KakaoManager>.Instance.GetPlayerIDNoneIDP();
        currency = RechargePurchase.Instance.msBuyCurrencyCode;
        price = RechargePurchase.Instance.msBuyPriceLocal;
        contryISO = MonoSingleton<KakaoManager>.Instance.GetContryCode();
    }
}


/// <summary>
/// In SetInfo, paySortID -1 means cash and 1 means bucks, getSortID 0, 1 and 7 select a unit, and
/// hit 1 shows the marker.
/// </summary>
public class BucksShopData
{
    public int productID;
    public int tabID;
    public string productName;
    public int orderNum;
    public int subFrameSize;
    public int iconID;
    public int paySortID;
    public int payAmount;
    public int eventPayAmount;
    public int getSortID;
    public int getAmount;
    public int bonusAmount;
    public int eventAmount;
    public int hit;
    public int bonusPercent;
    public int eventPercent;
}
public class Result_6015 : Result_JsonBase
{
    public Result_6015_Inner data;

    public class Result_6015_Inner
    {
        public List<BucksShopData> bucksStoreList;
        public int storeVer;
        public int eventFlag;
        public int energyBuyCount;
        public int energyBuyCountMax;
    }
}

public class Result_6017 : Result_JsonBase
{
    public Result_6017_Inner data;

    public class Result_6017_Inner
    {
        public int energyBuyCount;
        public int myBucks;
        public int myCoin;
        public int myEnergy;
    }
}

public class Result_8001 : Result_JsonBase
{
    public Result_8001_Inner data;

    public class Result_8001_Inner
    {
        public int bucks;
        public int isMember;
        public long memberEndTime;
        public long memberFreeEndTime;
        public int remainDay;
        public int vipMax;

    }
}
public class Result_5023 : Result_JsonBase
{
    public Result_5023_Inner data;

    public class Result_5023_Inner
    {
        public int s_equip_buy_max;
        public long resetTime;
        /// <summary>
        /// Each GearItem pairs an entry index with its price and buy count.
        /// </summary>
        public List<GearItem> equip_list;
    }

}

public class GearItem
{
    public int eIndex;
    public int price;
    public int buy_count;


}
