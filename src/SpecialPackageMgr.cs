/*
 * Runs a special-package popup that can be turned off for the rest of a day.
 * CheckSpecialPackageList sends server request 8003, unless the player opted out today.
 * OnCheckList then opens the panel and starts ShowBuyWindow, which builds the item prefab and
 * downloads its image. OnClickBuy hands the purchase to RF2UI_Control and sets mBWaitBuying, which
 * locks the popup until EndBuy or PurchasePackageComplete clears it. After a buy, OnClickComplete
 * and repeated GetPackageItem calls show up to six rewards, one per call. Other code polls
 * bIsCheck, bIsEndView and IsGetAfterBuy to follow the flow, and InitCheck resets it.
 */
using System.Collections;
using UnityEngine;

public class SpecialPackageMgr : MonoBehaviour
{
	private Result_8003 mPackageInfo;

	public UIPanel PackagePopupPanel;
	public SpecialPackageItem specialPackageItem;
	public GameObject goLoading;
	/// <summary>
	/// Mirrors the stored "SPView" choice and is shown as the item's checkbox.
	/// </summary>
	bool m_bIsNomoreCheckToday = false;

	public bool bFirstView = true;
	public bool bIsCheck = false;
	public bool bIsEndView = false;
	
	/// <summary>
	/// Reward stage cursor, running from 1 to 6, and kept between GetPackageItem calls.
	/// </summary>
	int m_iGetCount = 0;
	bool rewardAfterBuy = false;
	

	bool m_bIsMegaPack = false;


	/// <summary>
	/// While true, buying again, closing, the opt-out and the back key are all ignored.
	/// </summary>
	bool mBWaitBuying = false;
	
	private static SpecialPackageMgr inst = null;
	/// <summary>
	/// Found with FindObjectOfType on first use. If the scene has none it stays null, and the
	/// search runs again on the next call.
	/// </summary>
	public static SpecialPackageMgr Instance()
	{
		if( inst == null ){
			inst = FindObjectOfType (typeof(SpecialPackageMgr)) as SpecialPackageMgr;
		} 
		return inst;
	}


	public bool IsActive()
	{
		return PackagePopupPanel.gameObject.activeSelf;
	}

	public void InitCheck()
	{
		bIsCheck = false;
		bIsEndView = false;
		rewardAfterBuy = false;
		mBWaitBuying = false;
		// If the player opted out today, the check counts as done and finished, so no request is
		// sent.
		if( IsNoMoreToday() == true ){
			bIsCheck = true;
			bIsEndView = true;
		}
	}

	bool m_bIsGetTexture = false;
	string strFromWhere;
	private bool IsNoMoreToday()
	{

		int today = RF2Facebook_Json.nowDateToInt() ;
		int viewday = EncryptedPlayerPrefs.GetInt( "SPView" , 0  );

		// A stored day earlier than today lets the popup show. The same day or a later one hides
		// it.
		if( viewday < today )
		{
			return false;
		}
		return true;
	}

	public bool IsEndCheck()
	{
		return bIsEndView;
	}
	
	public void CheckSpecialPackageList( string fromWhere )
	{
		strFromWhere = fromWhere;
		bFirstView = false;
		bIsCheck = true;
		mBWaitBuying = false;
		if( IsNoMoreToday() == false ){
			m_bIsNomoreCheckToday = false;
			// bIsEndView stays false until OnCheckList ends the flow or the popup closes.
			RF2UI_Control.instance().facebook_json.SetJsonData( 8003, true, OnCheckList );
		}else{
			m_bIsNomoreCheckToday = true;
			bIsEndView = true;
		}
	}
	
	private void OnCheckList( string wwwdata )
	{
		if( mPackageInfo != null )
			mPackageInfo = null;

		rewardAfterBuy = false;
		mPackageInfo = JsonFx.Json.JsonReader.Deserialize<Result_8003>( wwwdata );
		// ret 1 opens the popup, and ret 0 or 2 ends the flow. Any other value leaves bIsEndView
		// unchanged.
		if( mPackageInfo.ret == 1){
			if( PackagePopupPanel.gameObject.activeSelf == false){
				PackagePopupPanel.gameObject.SetActive(true);
			}	
			m_bIsGetTexture = false;
			// A price of exactly 110000 sets the mega-pack flag, which goes to both the item and
			// the purchase call.
			if( mPackageInfo.data.price == 110000){
				m_bIsMegaPack = true;
			}else{
				m_bIsMegaPack = false;
			}
			StartCoroutine( ShowBuyWindow() );
			
		}else if( mPackageInfo.ret == 0 ){
			bIsEndView = true;
		}else if( mPackageInfo.ret == 2 ){
			bIsEndView = true;
		}
	}
	
	public void ClosePopup()
	{
		if( mBWaitBuying == true )
			return;

		if( specialPackageItem != null ){
			Destroy( specialPackageItem.gameObject );
			specialPackageItem = null;
		}
		PackagePopupPanel.gameObject.SetActive(false);
		bIsEndView = true;
	}
	
	public void OnClickClose()
	{
		ClosePopup();
	}
	
	public void  OnClickNoMoreToday()
	{
		if( mBWaitBuying == true )
			return;

		// A checked box stores today's date, and an unchecked one writes 0. The popup closes in
		// either case.
		m_bIsNomoreCheckToday = !m_bIsNomoreCheckToday;
		specialPackageItem.SetNoMoreTodayCheck( m_bIsNomoreCheckToday );

		if( m_bIsNomoreCheckToday == true )
		{
			int today = RF2Facebook_Json.nowDateToInt();
			EncryptedPlayerPrefs.SetInt ("SPView", today );
		}else{
			EncryptedPlayerPrefs.SetInt ("SPView", 0 );
		}

		ClosePopup();
	}
	
	public void OnClickBuy()
	{
		if( mBWaitBuying == true )
			return;

		MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Click_Special_Pack", strFromWhere);
		mBWaitBuying = true;
		// Disabling the collider stops further clicks on the texture. EndBuy or a failed
		// PurchasePackageComplete turns it back on.
		specialPackageItem.mTexture.GetComponent<Collider>().enabled = false;
		RF2UI_Control.instance().BuySpecialPackage( mPackageInfo.data.pIndex, mPackageInfo.data.price , m_bIsMegaPack );
	}
	
	IEnumerator ShowBuyWindow()
	{
		goLoading.SetActive(true);
		// Each call destroys the previous item and loads a new one. The new item starts at zero
		// local scale.
		if( specialPackageItem != null ){
			Destroy( specialPackageItem.gameObject );
			specialPackageItem = null;
		}
		if( specialPackageItem == null ){
			specialPackageItem = AssetBundleMgr.LoadABPrefab( "Assets/AB_Prefab/prefabs/", "special_package_item").GetComponent<SpecialPackageItem>();
			specialPackageItem.transform.parent = PackagePopupPanel.transform;
			specialPackageItem.transform.localRotation = Quaternion.identity;
			specialPackageItem.transform.localScale = Vector3.zero;
		}
		
		//Show Texture
		string url = System.Uri.EscapeUriString( mPackageInfo.data.URL );
		// On a download error the item is left uninitialised, but the loading indicator is still
		// hidden.
		WWW www = new WWW(url);
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			specialPackageItem.mTexture.mainTexture = www.texture;
			specialPackageItem.mTexture.gameObject.SetActive(true);
			// The fixed 566x900 size is set before ResizeCollider, so the collider fits that size.
			specialPackageItem.mTexture.width = 566;
			specialPackageItem.mTexture.height = 900;
			specialPackageItem.InitItem( this.gameObject, m_bIsMegaPack);
			specialPackageItem.SetNoMoreTodayCheck( m_bIsNomoreCheckToday );
			
			if( specialPackageItem.Tween_scale_panel.gameObject.activeSelf == false){
				specialPackageItem.Tween_scale_panel.gameObject.SetActive(true);
			}
			specialPackageItem.Tween_scale_panel.ResetToBeginning();
			specialPackageItem.Tween_scale_panel.PlayForward();
			specialPackageItem.mTexture.ResizeCollider();
		}
		goLoading.SetActive(false);
		www.Dispose();
		www = null;
		// This is set even when the download fails, so the back key can still close the popup.
		m_bIsGetTexture = true;




	}
	
	
	

	public void EndBuy()
	{
		specialPackageItem.mTexture.GetComponent<Collider>().enabled = true;
		mBWaitBuying = false;
	}

	Result_8004 buyResult;
	public void PurchasePackageComplete( string wwwdata )
	{
		buyResult = JsonFx.Json.JsonReader.Deserialize<Result_8004>( wwwdata );
		if( buyResult.ret == 1){
			
			// Purchases made from the package shop also arrive here, so the source is relabelled
			// for analytics.
			if( PackageShopMgr.Instance.IsActive() ){
				strFromWhere = "Package_Shop";
			}
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 40, RF2UI_Popup_Control.PopupType.PB_OK );
			
			// The product ID is reported offset by 1000.
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixPurchase(RechargePurchase.Instance.miBuyProductID + 1000
																	, RechargePurchase.Instance.mBuyPackageType);

			// Each package type sends its own retention event and general popup.
			if( RechargePurchase.Instance.mBuyPackageType == PACKAGE_TYPE.PACK_GEAR_110000 ){
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Buy_Mega_Pack", strFromWhere);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup( 40, RF2UI_Popup_Control.PopupType.PB_OK );
			}
			else if( RechargePurchase.Instance.mBuyPackageType == PACKAGE_TYPE.PACK_GEAR_33000 ){
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Buy_Special_Pack", strFromWhere);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup( 40, RF2UI_Popup_Control.PopupType.PB_OK );
			}else if( RechargePurchase.Instance.mBuyPackageType == PACKAGE_TYPE.PACK_ITEM_11000 ){
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Buy_ItemPack_11000", strFromWhere);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup( 10137, RF2UI_Popup_Control.PopupType.PB_OK );
			}else if( RechargePurchase.Instance.mBuyPackageType == PACKAGE_TYPE.PACK_ITEM_33000 ){
				MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Buy_ItemPack_33000", strFromWhere);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup( 10137, RF2UI_Popup_Control.PopupType.PB_OK );
			}

			if( PackageShopMgr.Instance.IsActive() ){
				PackageShopMgr.Instance.EndBuy(true);
			}

		}else{
			// On failure, the shop is told if it is open. Otherwise the item's collider is
			// re-enabled.
			if( PackageShopMgr.Instance.IsActive() ){
				PackageShopMgr.Instance.EndBuy(false);
			}else{
				specialPackageItem.mTexture.GetComponent<Collider>().enabled = true;
			}
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
		}
		// The lock is cleared whether the purchase succeeded or failed.
		mBWaitBuying = false;
	}

	
	public void OnClickComplete()
	{
		// IsGetAfterBuy reports true until GetPackageItem has shown its last reward.
		rewardAfterBuy = true;
		m_iGetCount = 0;
		if( specialPackageItem != null ){
			Destroy( specialPackageItem.gameObject );
			specialPackageItem = null;
		}
		PackagePopupPanel.gameObject.SetActive(false);
		GetPackageItem();
	}

	/// <summary>
	/// Each call moves the cursor forward and skips stages with nothing to grant: 1 bucks, 2 coins,
	/// 3 energy, 4 rod, 5 line, 6 lure. It shows the first reward it finds and stops, and the next
	/// call resumes after that stage. For example, with no added bucks and 500 added coins, the
	/// first call goes from 1 to 2 and shows the coins, and the next call starts at 3. Once the
	/// cursor passes 6, the flow ends.
	/// </summary>
	public void GetPackageItem()
	{
		m_iGetCount++;
		bool bIsEnd = true;
		
		Player player = Player.Instance();
		while( m_iGetCount <= 6 )
		{
			if( m_iGetCount == 1 ){
				int bucks = buyResult.data.bucks;
				int addBucks = buyResult.data.add_bucks;

				if( addBucks > 0 )
				{
					// The player gets the new total, while the popup shows only the amount added.
					player.GetTempBucks = bucks;
					RF2UI_Control.instance().popup_control.SetRewardPopupIcon( (int)RewardType.BUCK );
					RF2UI_Control.instance().popup_control.SetRewardPopup_Value( addBucks.ToString() );
					RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
					bIsEnd = false;
					break;
				}
			}else if( m_iGetCount == 2 ){
				
				int coin = buyResult.data.coin;
				int addCoin = buyResult.data.add_coin;
				
				if( addCoin > 0  )
				{
					player.GetTempCoins = coin;
					RF2UI_Control.instance().popup_control.SetRewardPopupIcon( (int)RewardType.COIN );
					RF2UI_Control.instance().popup_control.SetRewardPopup_Value( addCoin.ToString() );
					RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
					bIsEnd = false;
					break;
				}
			}else if( m_iGetCount == 3 ){
				int energy = buyResult.data.energy;
				int addEnergy = buyResult.data.add_energy;
				
				if( addEnergy > 0){ 
					player.Energy = energy;

					RF2UI_Control.instance().popup_control.SetRewardPopupIcon( (int)ITEM_TYPE.ITEM_ENERGY );
					RF2UI_Control.instance().popup_control.SetRewardPopup_Value( addEnergy.ToString() );
					RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
					bIsEnd = false;
					break;
				}
			}else if( m_iGetCount == 4 ){
				// Item stages are keyed on a positive ID rather than a positive count.
				int rodID = buyResult.data.rodID;
				if( rodID > 0){
					long rodIndex = buyResult.data.rodIndex;
					int rodCount = buyResult.data.rodCount;
					GetItemUI.Instance.GetItem( rodID, rodIndex, rodCount, false );
					bIsEnd = false;
					break;
				}
			}else if( m_iGetCount == 5 ){
				int lineID = buyResult.data.lineID;
				if( lineID > 0){
					long lineIndex = buyResult.data.lineIndex;
					int lineCount = buyResult.data.lineCount;
					GetItemUI.Instance.GetItem( lineID, lineIndex, lineCount, false );
					bIsEnd = false;
					break;
				}
			}else if( m_iGetCount == 6 ){
				int lureID = buyResult.data.lureID;
				if( lureID > 0){
					long lureIndex = buyResult.data.lureIndex;
					int lureCount = buyResult.data.lureCount;
					GetItemUI.Instance.GetItem( lureID, lureIndex, lureCount, false );
					bIsEnd = false;
					break;
				}
			}

			m_iGetCount++;
		}
		
		// No reward is left, so the flow is marked finished and the package shop is refreshed if
		// open.
		if( bIsEnd == true )
		{
			bIsEndView = true;
			rewardAfterBuy = false;
			if( PackageShopMgr.Instance.IsActive() ){
				PackageShopMgr.Instance.ReFreshByBuy();
			}
		}
	}


	public bool IsGetAfterBuy()
	{
		return rewardAfterBuy;
	}


	public bool CheckBackKey()
	{
		// Returns true whenever the panel is open, so the key is consumed. The panel closes only
		// when no buy is pending and the texture load has finished.
		if( PackagePopupPanel.gameObject.activeSelf == true ){
			if( mBWaitBuying == false && m_bIsGetTexture == true )
				ClosePopup();
			return true;
		}

		return false;
	}


}
