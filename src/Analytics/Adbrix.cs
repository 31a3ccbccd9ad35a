using System;
using UnityEngine;
using System.Runtime.InteropServices;
using IgaworksUnityAOS;

namespace Analytics {
/// <summary>
/// 안드로이드/iOS 전용
/// adbrix 스크립트
/// adbrix 초기화/Normal/Retention/Buy
/// adbrix 푸시/쿠폰
/// </summary>
public sealed class Adbrix : MonoSingleton<Adbrix>
{
	public static bool isUseIgaworksRewardServer = false;
	
	// iOS 빌드에만 사용될 코드
	public static string appKeyIOS    = "YOUR_IOS_APP_KEY";
	public static string hashKeyIOS   = "YOUR_IOS_HASH_KEY";
	
	#region 초기화

	/// <summary>
	/// Setting the user id also starts LiveOps and applies the saved push preference. A missing
	/// ARSTATE key counts as enabled.
	/// </summary>
	public string UserID {
		set {
    		IgaworksUnityPluginAOS.Common.setUserId(value); 
			IgaworksUnityPluginAOS.LiveOps.initialize();
			int state = PlayerPrefs.GetInt("ARSTATE", 1);
			AdbrixPushEnable(state == 1 ? true : false); 
		}
	}
	
	private void Awake()
	{
    	// Kept across scene loads so the SDK session callbacks in OnApplicationPause keep firing.
    	DontDestroyOnLoad(gameObject);
		IgaworksUnityPluginAOS.InitPlugin();
	}
	
	private void Start() {
		// SDK callbacks are wired in Start, after InitPlugin has run in Awake.
		IgaworksUnityPluginAOS.OnReceiveDeeplinkData = mOnReceiveDeeplinkData;
		
		IgaworksUnityPluginAOS.LiveOps.setLiveOpsPopupEventListener();
    	
    	IgaworksUnityPluginAOS.OnSendCouponSucceed = mOnSendCouponSucceed;
    	IgaworksUnityPluginAOS.OnSendCouponFailed = mOnSendCouponFailed;
	}
    
	public void OpenLivePopup()
	{
	}
	
	private void mOnLiveOpsPopupCancel() {
	}
	
	private void mOnLiveOpsPopupClick() {
	}
	
	private void mOnReceiveDeeplinkData(string deeplink) {
		Debug.Log("deep link data:" + deeplink);
	}
	
	/// <summary>
	/// 앱이 포 그라운드 일 때 세션 갱신 코드, 어트리뷰션 작업시(APP PAUSE/RESUME 시 수행) 반드시 필요
	/// </summary>
	/// <param name="pauseStatus"></param>
	private void OnApplicationPause(bool pauseStatus) 
	{
		if(pauseStatus){
			Debug.Log ("go to Background");
			IgaworksUnityPluginAOS.Common.endSession();
		} else {	
			Debug.Log ("go to Foreground");
			IgaworksUnityPluginAOS.Common.startSession();
			IgaworksUnityPluginAOS.LiveOps.resume();
		}
	}

	/// <summary>
	/// Overridden as empty, so the base class never marks this singleton destroyed and never
	/// destroys it.
	/// </summary>
	protected override void OnDestroy() {
	}
	#endregion
	
	#region 쿠폰
	/// <summary>
	/// 어드브릭스 쿠폰 사용 코드
	/// </summary>
	public void CheckCoupon(string cvalue)
	{
		// Dashes and spaces are stripped, so a code typed as "ABCD-EFGH" is sent as "ABCDEFGH".
		cvalue = cvalue.Replace("-", string.Empty);
		cvalue = cvalue.Replace(" ", string.Empty);
		IgaworksUnityPluginAOS.Coupon.checkCoupon(cvalue);
	}
	
	private void mOnSendCouponSucceed(string msg, int itemKey, string itemName, long quantity)
	{
		RF2UI_Control.instance().popup_control.ShowGeneralPopup(10110, RF2UI_Popup_Control.PopupType.PB_OK);
		Debug.Log("msg:" + msg + " itemKey:" + itemKey + " itemname:" + itemName + " quan:" + quantity);
	}
	
	private void mOnSendCouponFailed(string msg)
	{
		Debug.Log("msg:" + msg);
		// Korean builds show the SDK's own failure message; other languages show a fixed popup.
		if(GlobalData.AppLanguage == (int)EnumAppLanguage.KOR) {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		} else {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10111, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	
	private void HandleIgaworksCouponValidationDidComplete(string result)
	{
		string[] str_result = result.Split(',');
		// The first comma-separated field is the result code; 1 means success. A non-numeric field
		// throws.
		int result_code = int.Parse(str_result[0]);
		if(result_code == 1) {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10110, RF2UI_Popup_Control.PopupType.PB_OK);
		} else {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10111, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	
	#endregion	
	
	#region 리워드 제공

    /// <summary>
    /// 유니티에서 동영상 광고를 보여주기 위해 호출하도록 설정하는 콜백
    /// </summary>
    /// <param name="gameOjbectName"></param>
	public void ADSetCallbackHandler(string gameOjbectName)
	{
	}
	#endregion
	
	#region Adbrix
	/// <summary>
	/// 어드브릭스 퍼스트 타임 익스피리언스 액션 수행 코드
	/// </summary>
	/// <param name="activityName">For first time experience activity</param> 
	public void AdbrixFirstTimeExperience(string activityName)
	{
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName);
	}
	/// <summary>
	/// 어드브릭스 퍼스트 타임 익스피리언스 액션 수행 코드(파라미터)
	/// </summary>
	public void AdbrixFirstTimeExperience(string activityName, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName, param);
	}
	
	/// <summary>
	/// 어드브릭스 리텐션 익스피리언스 액션 수행 코드
	/// </summary>
	/// <param name="activityName"></param>
	public void AdbrixRetention(string activityName)
	{
		IgaworksUnityPluginAOS.Adbrix.retention(activityName);
	}
	/// <summary>
	/// 어드브릭스 리텐션 익스피리언스 액션 수행 코드
	/// </summary>
	public void AdbrixRetention(string activityName, string param)
	{
		IgaworksUnityPluginAOS.Adbrix.retention(activityName, param);
	}

    /// <summary>
    /// 어드브릭스 구매처리 코드
    /// </summary>
    public void AdbrixPurchase(int productID, PACKAGE_TYPE packType)
    {
		// The order id joins the user index and the current UTC milliseconds, keeping each
		// purchase distinct.
		string orderID = "oid_" + GlobalData.Instance().UserIndexID.ToString() + "_" + GotchaUI.UtcNowMilliseconds.ToString();

		int buyPrice = RechargePurchase.Instance.miBuyPrice;
		string buyName = RechargePurchase.Instance.msBuyName;

		string[] itemName = {
			"200_젬",
			"400_젬",
			"1200_젬",
			"2000_젬",
			"4000_젬",
			"멥버십_30일",
			"멥버십_7일",
			"스페셜패키지_",
			"메가패키지_",
			"실속패키지_11000",
			"실속패키지_33000"
		};

		string pid = string.Empty;
		string iname = string.Empty;
		string ptype = string.Empty;
		// Ids 1-7 map directly to product slots 0-6, and slots 0-4 are gems. Any other id is
		// treated as a package numbered from 1001.
		if (productID < 8)
		{
			pid   = IAPManager.kProductID[productID - 1];
			iname = itemName[productID - 1];
			ptype = (productID < 6) ? "gem" : "membership";
		} else {
			int nIndex = productID - 1001;
			int itemSelect = 7;
			
			if (packType == PACKAGE_TYPE.PACK_GEAR_110000) {
				itemSelect = 8;
			} else if (packType == PACKAGE_TYPE.PACK_GEAR_33000) {
				itemSelect = 7;
			} else if(packType == PACKAGE_TYPE.PACK_ITEM_11000) {
				itemSelect = 9;
			} else if(packType == PACKAGE_TYPE.PACK_ITEM_33000) {
				itemSelect = 10;
			}
			
			// Gear packs append a level range to the name. Example: nIndex 2 gives "_11_15".
			if(itemSelect < 9) {
				iname = itemName[itemSelect] + (nIndex * 5 + 1) + "_" + (nIndex * 5 + 5);
			} else {
				iname = itemName[itemSelect];
			}
			pid   = IAPManager.kProductID[itemSelect] + "_" + nIndex;
			ptype = "special_package";
		}
		IgaworksUnityPluginAOS.Adbrix.purchase(orderID, pid, iname, buyPrice, 1, IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, ptype);
    }
	
	/// <summary>
    /// 어드브릭스 구매 익스피리언스 액션 수행 코드
    /// </summary>
    /// <param name="activityName"></param>
    public void AdbrixBuy(string activityName)
    {
    }

    public void AdbrixSetCustomCohort(int customCohortType, string activityName)
    {
    }

    public void AdbrixPushEnable(bool val)
    {
        IgaworksUnityPluginAOS.LiveOps.enableService(val);
    }
    
    public void ShowNotice()
    {
    }
    
    public void ShowPromotionAD()
    {
    }
    
    public void ShowOfferwall()
    {
    }
	#endregion


	/// <summary>
	/// Registers the local notification.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="time">Time.</param>
	/// <param name="msg">Message.</param>
	public void RegistLocalNotification(int id, int time, string msg)
	{
		// Any existing notification with the same id is cancelled first, so registering again
		// replaces it instead of stacking.
		RemoveLoacalNoti(id);
		IgaworksUnityPluginAOS.LiveOps.setNormalClientPushEvent(time, msg, id, false);
	}
	
	/// <summary>
	/// Removes the local noti.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void RemoveLoacalNoti(int id)
	{
		IgaworksUnityPluginAOS.LiveOps.cancelClientPushEvent(id);
	}
	
}
}
