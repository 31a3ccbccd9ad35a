/*
 * Drives the package shop window. OpenPackageShop requests the package list, and
 * OnResultPackageList deserializes it, merges purchase counts into each entry, then starts a loop
 * through CheckPackagePics and GetPackageTexture that downloads and caches any missing picture one
 * index at a time. When every picture is cached, ShowWindow shows either the single level-pack
 * panel or the scrolling list. For list shops, Update then counts down to resetTime and, once it
 * passes, keeps asking PackageShopMgr to refresh. Purchases go through BuyPackage and must be
 * closed with EndBuy, which clears the pending flag.
 */
using UnityEngine;
using System.Collections;
using System;


public class PackageShopUI : MonoBehaviour
{
	// 다운로드된 패키지 리스트 이미지 정보들
	private int m_iGetPicIndex = 0;	// 다운로드된 이미지 인덱스

	/// <summary>
	/// Drives the countdown in Update; only ShowWindow's list branch turns it on.
	/// </summary>
	private bool	m_bTimerOn = false;
	/// <summary>
	/// Pending purchase flag; while set, BuyPackage ignores new requests until EndBuy clears it.
	/// </summary>
	private bool 	mBWaitBuying = false;
	/// <summary>
	/// Index into package_list of the pending purchase, handed to every list item in EndBuy.
	/// </summary>
	private int		mBuyIndex;
	/// <summary>
	/// Set when the reset time passes and cleared only by ShowWindow, so Update keeps checking for
	/// a refresh every frame until the window is rebuilt.
	/// </summary>
	private bool 	m_bIsRefresh = false;

	// 기존 UI들
	public UISprite		sprIcon;
	public UILabel		labTitle;
	public UILabel		labResetTxt;
	public UILabel		labRemainTime;
	public UIScrollView	scrollView;
	public UIGrid		mGrid;

	public GameObject	goWindow;


	// 레벨패키지 버튼을 위해
	public LevelPackage_Grp lvPackageGrp;
	public PACKAGE_TYPE lvPackType;
	private string m_strLvPackPrice;


	public Result_8008	mPackageList;
	public PACKAGESHOP_TYPE mPackageType;

	// 메일 보낼 버튼...
	public GameObject goToMail;

	// 보관함 보기
	public UILabel		labItemPackInfo1;
	public UILabel		labItemPackInfo2;

	// 장비 박스인 경우 하나씩만 구매토록 처리
	public GameObject		goOnlyOneGrp;
	public GameObject		goGearInfo;
	public Transform[]		trGearInfoPos;
	public UILabel			labGearInfo1;
	public UILabel			labGearInfo2;


	/// <summary>
	/// Both groups start hidden so nothing shows before the list and its pictures are loaded.
	/// </summary>
	void Awake()
	{
		lvPackageGrp.root.SetActive (false);
		goWindow.SetActive	(false);
	}

	// Update is called once per frame
	void Update () 
	{
		if (m_bTimerOn == true) {

			labRemainTime.text = GlobalData.Instance ().GetRemainTime (mPackageList.data.resetTime);

			long now = GotchaUI.UtcNowMilliseconds;
			// resetTime is compared as UTC milliseconds, the same unit as
			// GotchaUI.UtcNowMilliseconds.
			if (now >= mPackageList.data.resetTime) {				
				m_bTimerOn = false;
				m_bIsRefresh = true;
				
			}
		
		} else {

			if (m_bIsRefresh == true) {
				
				if(PackageShopMgr.Instance.IsPossRefresh() == true)
					PackageShopMgr.Instance.ReFreshShop (mPackageType);
				
			}
		}
	}


	public void OpenPackageShop( PACKAGESHOP_TYPE packageType )
	{
		m_bTimerOn = false;
		this.mBWaitBuying = false;

		mPackageType = packageType;
		goWindow.SetActive (false);

		// The reply arrives in OnResultPackageList, which continues the loading chain.
		RF2UI_Control.instance().facebook_json.SetJsonData(8008, true , OnResultPackageList);

	}

	public void SetItem()
	{
		int buyCount = 0;

		// 위치 리셋
		float offsetY = -64;	// 첫줄이 인포후 OFFSET
		// Items are stacked downward from -64, each one lower by the previous picture's height
		// plus 10; with pictures 200 and 150 tall, items sit at -64, -274 and -434. Every picture
		// must already be cached by CheckPackagePics.
		for (int i = 0, max = mPackageList.data.package_list.Count; i < max; ++i) {	
			string url = "P_"+mPackageList.data.package_list[i].pIndex.ToString();
			Texture2D tPic = PackageShopMgr.GetPackagePics(url);

			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", "PackageShop_Item");

			// Parenting to the scroll view lets EndBuy find items among its children.
			go.transform.parent = scrollView.transform;
			go.transform.localScale = new Vector3 (1, 1, 1);
			go.transform.localPosition = new Vector3 (0, offsetY, 0);
			
			PackageShopItem script = go.GetComponent<PackageShopItem> ();
			script.SetItem (i, tPic, mPackageList.data.package_list [i]);

			offsetY -= (tPic.height+10);
			++buyCount;
		}
	}

	public void SetLvPackItem()
	{

		// 팩 이미지 세팅
		string url = "P_"+mPackageList.data.package_list[0].pIndex.ToString();
		Texture2D tPic = PackageShopMgr.GetPackagePics(url);
		lvPackageGrp.mTexture.mainTexture = tPic;
		lvPackageGrp.mTexture.gameObject.SetActive (true);
		lvPackageGrp.mTexture.width = 566;
		lvPackageGrp.mTexture.height = 900;
		lvPackageGrp.mTexture.ResizeCollider ();

		lvPackageGrp.labClose.text 				= RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey ("Notice_Close");
		
		// 가격을 입력해준다.
		if( mPackageList.data.package_list[0].price == 110000 ) {
			this.lvPackType = PACKAGE_TYPE.PACK_GEAR_110000;
			m_strLvPackPrice = RechargePurchase.Instance.GetCashPrice (8);
		} else {
			this.lvPackType = PACKAGE_TYPE.PACK_GEAR_33000;
			m_strLvPackPrice = RechargePurchase.Instance.GetCashPrice (7);
		}
		lvPackageGrp.labPrice_org.text			= m_strLvPackPrice;
		this.SetLvPackBtn ();

		if (lvPackageGrp.Tween_scale_panel.gameObject.activeSelf == false) {
			lvPackageGrp.Tween_scale_panel.gameObject.SetActive (true);
		}
		lvPackageGrp.Tween_scale_panel.ResetToBeginning ();
		lvPackageGrp.Tween_scale_panel.PlayForward ();
	}
	
	private void SetLvPackBtn()
	{
		// 가격
		
		int canBuyCount = mPackageList.data.package_list [0].maxCount - mPackageList.data.package_list [0].buyCount;

		if(canBuyCount > 0 ) {

			lvPackageGrp.labPrice.text				= m_strLvPackPrice;
			lvPackageGrp.goSoldOut.SetActive (false);
			lvPackageGrp.mTexture.GetComponent<Collider> ().enabled = true;
			
		} else { // 매진된 경우 false
			
			lvPackageGrp.labPrice.text				= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip (36);
			lvPackageGrp.labSoldOut.text			= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip (36);
			
			lvPackageGrp.mTexture.GetComponent<Collider> ().enabled = false;
			lvPackageGrp.goSoldOut.SetActive (true);
		}
	}


	public void OnClickClose()
	{
		PackageShopMgr.Instance.ClosePackageShop ();
	}

	void OnDestroy()
	{		
		// Both singletons are checked because they may already be gone when this object is
		// destroyed.
		if( GameMain.Instance() != null && RF2UI_Control.instance () != null )
			RF2UI_Control.instance().BackFromGotchaAqua ();
	}
	
	public Json_8008 GetRequestPackagePacket()
	{
		Json_8008 json				= new Json_8008();
		json.type					= (int)this.mPackageType;
		
		return json;
	}

	private void OnResultPackageList(string wwwdata)
	{
		if( mPackageList != null ) {
			mPackageList				= null;
		}
		
		// ret 1 means success; any other value shows the network error and stops loading.
		mPackageList				= JsonFx.Json.JsonReader.Deserialize<Result_8008> (wwwdata);
		if (mPackageList.ret == 1) {
						
			SetBuyCount();
			
			// Restarts the picture loop from the first package.
			m_iGetPicIndex = 0;
			CheckPackagePics();
			
		}
		else OpenNetError ();
	}

	// 구매한 리스트에 기반해 BuyCount 생성해준다. ( 그림 자체는 오로지 PackageList로 )
	private void SetBuyCount()
	{
		// Each package takes the buyCount of the first buyList entry with the same pIndex;
		// packages with no match stay at 0.
		int listCount = mPackageList.data.package_list.Count;
		int buyCount = mPackageList.data.buyList.Count;


		for (int i = 0; i < listCount; ++i) {

			mPackageList.data.package_list [i].buyCount = 0;

			for( int j = 0; j < buyCount; ++j ) {

				if( mPackageList.data.package_list [i].pIndex == mPackageList.data.buyList [j].pIndex ) {
					mPackageList.data.package_list [i].buyCount = mPackageList.data.buyList [j].buyCount;
					break;
				}

			}


		}

	}

	public void ShowWindow()
	{
		// Clearing both flags here ends the refresh requests started by Update and by a purchase.
		this.m_bIsRefresh = false;
		PackageShopMgr.Instance.m_bMaskRefresh = false;
		
		if (mPackageType == PACKAGESHOP_TYPE.LEVEL_PACK) {
			this.goWindow.SetActive (false);
			this.SetLvPackItem ();
			m_bTimerOn = false;
		} else {
			this.lvPackageGrp.root.SetActive( false);
			
			labItemPackInfo1.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore (3);
			labItemPackInfo2.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore (10);
			
			labGearInfo1.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore (3);
			labGearInfo2.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore (11);
			
			// A type that is neither ITEM_PACK nor GEAR_PACK leaves the title and icon as they
			// were.
			if (mPackageType == PACKAGESHOP_TYPE.ITEM_PACK) {
				labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore (1);
				sprIcon.spriteName = "ico_sp1";
				
				goOnlyOneGrp.SetActive (false);
				goToMail.SetActive (true);
				
			} else if (mPackageType == PACKAGESHOP_TYPE.GEAR_PACK) {
				
				labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialStore (2);
				sprIcon.spriteName = "ico_sp0";
				
				labGearInfo2.gameObject.SetActive (true);
				goOnlyOneGrp.SetActive (true);
				goToMail.SetActive (false);
			}
			
			this.labResetTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey ("RemainTime");
			
			labRemainTime.text = GlobalData.Instance ().GetRemainTime (mPackageList.data.resetTime);
			
			this.goWindow.SetActive (true);
			
			SetItem ();
			
			m_bTimerOn = true;
			
		}
                      
		RF2UI_Control.instance().blockPanel.SetActive (false);

	}

	public void CheckPackagePics()
	{
		int max = mPackageList.data.package_list.Count;
		// Each pass handles one index and comes back here, so an empty list goes straight to
		// ShowWindow.
		if (m_iGetPicIndex < max ) {
			
			StartCoroutine (GetPackageTexture());
			
		} else { 
			
			ShowWindow ();
		}
	}

	IEnumerator GetPackageTexture()
	{
		string checkKey = "P_"+mPackageList.data.package_list[m_iGetPicIndex].pIndex.ToString();		
		Texture2D texture = PackageShopMgr.GetPackagePics (checkKey);
		if (texture == null) {
			// 이미지를 받아올 url
			string bodyUrl = mPackageList.data.package_list [m_iGetPicIndex].pURL;

			// The URL is escaped before the request, and the yield suspends the coroutine until
			// the download finishes.
			using (WWW www = new WWW (Uri.EscapeUriString (bodyUrl)))
			{
				yield return www; // 요기서 기다린다..
				if( string.IsNullOrEmpty(www.error))
					texture = www.texture;
			}
			
			// A failed download stops the chain without advancing the index, so the window is
			// never shown.
			if( texture == null ) {
				this.OpenNetError ();
			} else {				
				PackageShopMgr.AddPackagePics( checkKey, texture);
				m_iGetPicIndex++;	
				CheckPackagePics ();
			}
		}
		else {
			// A cached picture skips the download, and the loop continues within the same frame.
			m_iGetPicIndex++;
			CheckPackagePics();
		}
	}

	private void OpenNetError()
	{
		RF2UI_Control.instance().blockPanel.SetActive (false);
		RF2UI_Control.instance().popup_control.ShowGeneralPopup (32, RF2UI_Popup_Control.PopupType.PB_OK);
	}

	
	public void BuyPackage(int index , PACKAGE_TYPE packType)
	{
				
		
		if( this.mBWaitBuying == true )
			return;

		// The refresh mask stays set until EndBuy clears it for list shops, or ShowWindow clears
		// it.
		PackageShopMgr.Instance.m_bMaskRefresh = true;

		this.mBuyIndex	= index;
		this.mBWaitBuying = true;
		
		RF2UI_Control.instance().BuyPackageShop (mPackageList.data.package_list[mBuyIndex].pIndex, mPackageList.data.package_list[mBuyIndex].price, packType);
	
	}

	public void EndBuy(bool bSucc)
	{
		this.mBWaitBuying = false;


		// After a successful level-pack purchase the collider stays off, so the pack cannot be
		// bought again from this screen.
		if (mPackageType == PACKAGESHOP_TYPE.LEVEL_PACK) {
			if( bSucc == true ) {

			} else {
				lvPackageGrp.mTexture.GetComponent<Collider> ().enabled = true; //구매 실패시 버튼을 다시 켜줌.
			}
		} else {
			for (int i = 0, max = scrollView.transform.childCount; i < max; ++i) {	
				
				PackageShopItem item = scrollView.transform.GetChild (i).GetComponent< PackageShopItem >();
				if( item != null )
					item.EndBuy (mBuyIndex, bSucc);
			}
			
			
			PackageShopMgr.Instance.m_bMaskRefresh = false;
		}
	}


	public void OnClickBuy()
	{
		// Only the level pack buys through this handler. With maxCount 1 and buyCount 0, the
		// collider is turned off before the purchase starts.
		if (mPackageType == PACKAGESHOP_TYPE.LEVEL_PACK) {
			//구매 가능한 풀패키지의 경우에만 버튼을 꺼준다.
			if(mPackageList.data.package_list[0].maxCount > mPackageList.data.package_list[0].buyCount)
				lvPackageGrp.mTexture.GetComponent<Collider> ().enabled = false;

			BuyPackage (0, lvPackType);
		}
	}

}
