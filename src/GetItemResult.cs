/*
 * Shows the card for one item won from a draw. OpenResult stores the ID, index and count, picks
 * rod, line or lure by ID range, adds the item to the player's inventory and spawns its model
 * under the matching spot. Rods and lines also get a count bar that OnFinishOpen animates from the
 * old share to the new share of the next upgrade count, and the OK button stays hidden until that
 * ends. CloseResult destroys the models and hides the card, and both methods switch ShopInvenMgr's
 * recharge mode when its shop is active.
 */
using UnityEngine;

public class GetItemResult : MonoBehaviour
{
	private enum GET_TYPE
	{
		NONE,
		ROD,
		LINE,
		LURE
	};	

	public Transform rodSpot;
	public Transform lineSpot;
	public Transform lureSpot;
	public UILabel itemCountLabel;
	public UILabel equipName;
	public GameObject starSpot;
	public UISprite[] starSprites;
	public GameObject rodUpgradeFX;
	public GameObject lineUpgradeFX;	

	private VFX_LureParticle 	lureEffect;
	private int m_iGetID = 0;
	private int m_iGetCount = 0;
	private long m_lGetIndex = 0;
	private bool bEquip = false;
	public GameObject goButton = null;
	private GET_TYPE currentGetType = GET_TYPE.NONE;	
	public GameObject goNewCong = null;	
	public UIProgressBar itemCountProgressBar;	
	public UILabel	labCount = null;	
	/// <summary>
	/// True when the inventory held no item of this ID before it was added; OnFinishOpen shows
	/// goNewCong from it.
	/// </summary>
	private bool m_bIsNew =false;
	
	private float bar_value_from = 0;
	private float bar_value_to = 0;
	private bool bar_ani_on = false;
	
	/// <summary>
	/// Turns the counts into bar fractions of nextCount with float division, clamps each to at most
	/// 1, and sets the bar to the start value at once. Example: before 3, after 5 and next 4 give
	/// from 0.75 and to 1.25, which is clamped to 1.
	/// </summary>
	private void BarAniOn(float beforeCount, float afterCount, float nextCount)
	{
		bar_value_from = beforeCount / nextCount;
		bar_value_to = afterCount / nextCount;

		if( bar_value_from >= 1f ) bar_value_from = 1f;
		if( bar_value_to >= 1f ) bar_value_to = 1f;

		bar_ani_on = true;
		itemCountProgressBar.value = bar_value_from;
	}
	
	/// <summary>
	/// Tween update callback: the value travels in the y component of the tweened Vector2, and x
	/// stays 0.
	/// </summary>
	void ChangeBarValue(Vector2 barValue)
	{
		itemCountProgressBar.value = barValue.y;
	}
	
	void OnEndChangeBarValue()
	{
		goButton.SetActive(true);
	}
	
	public void SetGetRod()
	{
		Inventory inven = Player.Instance().Inventory;
		
		// Existence and the old count are read before AddRodByID, so the new badge and the bar
		// start reflect the inventory as it was before this grant.
		m_bIsNew = !inven.IsExistRod(m_iGetID);
		
		int beforeCount = inven.GetRodCurCountByID(m_iGetID);
		int afterCount = 0;
		
		inven.AddRodByID(m_iGetID, m_lGetIndex, m_iGetCount);	
		RodData equipRod = inven.GetRodDataFromID(m_iGetID);
		afterCount = equipRod.CurCount;
		
		// The model goes under rodSpot, is named by its prefab path, and has its whole hierarchy
		// put on rodSpot's layer.
		GameObject go = NGUITools.AddChild(rodSpot.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Rod_prefab/", equipRod.abPrefabPath));
		go.name = equipRod.abPrefabPath;
		go.AddComponent<TempAniFramePause>();
		go.layer = rodSpot.gameObject.layer;
		NGUITools.SetChildLayer(go.transform, rodSpot.gameObject.layer);
		
		equipName.text = equipRod.RodName_lang;
		SetStars(equipRod.RodGrade);	
		itemCountLabel.gameObject.SetActive(true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), m_iGetCount);	
		itemCountProgressBar.gameObject.SetActive(true);
		
		int nextCount = equipRod.GetNextCount( equipRod.UpgradeLevel );
		labCount.text = afterCount.ToString() + "" + " / " + "" + nextCount;
		BarAniOn(beforeCount, afterCount, nextCount);
	}
	
	public void SetGetLine()
	{
		Inventory inven = Player.Instance().Inventory;
		
		m_bIsNew = !inven.IsExistLine(m_iGetID);
		
		// Follows the same order as SetGetRod: read existence and the old count, add, then show
		// the model and a bar against the line's next upgrade count.
		int beforeCount = inven.GetLineCurCountByID(m_iGetID);
		int afterCount = 0;
		
		inven.AddLineByID(m_iGetID, m_lGetIndex, m_iGetCount);
		LineData equipLine = Player.Instance().Inventory.GetLineDataFromID(m_iGetID);
		afterCount = equipLine.CurCount;
		
		GameObject go = NGUITools.AddChild(lineSpot.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Fishline_prefab/", equipLine.abPrefabPath));
		go.name = equipLine.abPrefabPath;
		go.transform.parent = lineSpot;
		go.layer = lineSpot.gameObject.layer;
		NGUITools.SetChildLayer(go.transform, lineSpot.gameObject.layer);	

		equipName.text = equipLine.LineName_lang;
		SetStars(equipLine.LineGrade);
		itemCountLabel.gameObject.SetActive(true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), m_iGetCount);
		itemCountProgressBar.gameObject.SetActive(true);
		
		int nextCount = equipLine.GetNextCount( equipLine.UpgradeLevel );
		labCount.text = afterCount.ToString() + "" + " / " + "" + nextCount;
		BarAniOn(beforeCount, afterCount, nextCount);		
	}
	
	public void SetGetLure()
	{
		Inventory inven = Player.Instance().Inventory;
		
		m_bIsNew = !inven.IsExistLure(m_iGetID);
		
		inven.AddLureByID(m_iGetID, m_lGetIndex, m_iGetCount);
		LureData equipLure = inven.GetLureDataFromID( m_iGetID );
		
		// The lure spot gets a fixed rotation, with z taken from the lure's own lRotation, and a
		// scale of 1100. Only the listed IDs move the spot from the base (-150, 170, -100); for
		// example, ID 301 puts it at (-90, 170, -100). Any other ID keeps the position left by the
		// previous lure.
		Vector3 v = new Vector3(-150.0f, 170.0f, -100.0f);
		lureSpot.localRotation = Quaternion.Euler(16.0f, 237.0f, equipLure.lRotation);
		lureSpot.localScale = new Vector3(1100.0f, 1100.0f, 1100.0f);

		if(m_iGetID == 301 || m_iGetID == 307 || m_iGetID == 312 || m_iGetID == 320 || m_iGetID == 326)
		{
			v.x += 60.0f;
			lureSpot.localPosition = v;
		}
		else if(m_iGetID == 347 || m_iGetID == 348 || m_iGetID == 333 || m_iGetID == 336)
		{
			v.x += 40.0f;
			lureSpot.localPosition = v;
		}
		else if(m_iGetID == 335)
		{
			v.x += 150.0f;
			v.y += 100.0f;
			lureSpot.localPosition = v;
		}
		
		GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/",equipLure.abPrefabPath);
		go.name = equipLure.abPrefabPath;
		go.transform.parent = lureSpot;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
		NGUITools.SetLayer(go,lureSpot.gameObject.layer);
		
		// Gravity is switched off first because Object.Destroy removes the Rigidbody only after
		// the current frame; the collider is removed as well, so the display model takes no
		// physics.
		go.GetComponent<Rigidbody>().useGravity = false;
		Destroy(go.GetComponent<Rigidbody>());
		Destroy(go.GetComponent<CapsuleCollider>());
		
		if(m_iGetID > 336) //일시적인 파티클
		{
			go.GetComponent<VFX_LureParticle>()._isBattle = false;
		}
		
		equipName.text = equipLure.LureName_lang;
		SetStars(equipLure.LureGrade);	
		itemCountLabel.gameObject.SetActive(true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), m_iGetCount);
		// Lures show no count bar and never call BarAniOn, so bar_ani_on stays false from
		// OpenResult and OnFinishOpen shows the button at once.
		itemCountProgressBar.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shows the first starCount star sprites and hides the rest; with five sprites, 3 shows three
	/// stars and 0 or less shows none.
	/// </summary>
	private void SetStars(int starCount)
	{
		for(int i = 0; i < starSprites.Length; i++)
			starSprites[i].gameObject.SetActive( i < starCount );
	}
	
	/// <summary>
	/// Removes child 0 and re-reads childCount on each pass, so the loop ends only if the destroy
	/// call takes the child out of trans at once.
	/// </summary>
	public static void ClearChild(Transform trans)
	{
		while(trans.childCount > 0)
			NGUITools.Destroy(trans.GetChild(0).gameObject);
	}
	
	public void OpenResult(int getID, long lIndex, int getCount)
	{
		m_iGetID = getID;
		
		m_iGetCount = getCount;
		
		m_lGetIndex = lIndex;
		
		m_bIsNew = false;
		
		// Reset here so that a lure, which never calls BarAniOn, doesn't reuse the tween of a
		// previous rod or line. IDs of 400 or more take no branch below, and the card still opens
		// with no item on it.
		bar_ani_on = false;
		
		goNewCong.SetActive(false);
		
		if (getID < 200) //ID가 200 미만 : 갓챠에서 나온 낚시대
		{
			currentGetType = GET_TYPE.ROD;
			SetGetRod();			
		}
		else if (getID < 300) //ID가 200~299 : 갓챠에서 나온 낚싯줄
		{
			currentGetType = GET_TYPE.LINE;
			SetGetLine();
		}
		else if (getID < 400) //ID가 300~399 : 갓챠에서 나온 루어
		{
			currentGetType = GET_TYPE.LURE;
			SetGetLure();
		}
		
		if(ShopInvenMgr.Instance.IsActive)
		{
			ShopInvenMgr.Instance.GoRecharge();
		}
		
		goButton.SetActive(false);
		gameObject.SetActive(true);
	}
	
	public void CloseResult()
	{
		bEquip = false;
		lureEffect = null;
		GetComponent<Collider>().enabled = false;
		ClearChild(lureSpot);
		ClearChild(rodSpot);
		ClearChild(lineSpot);
		goButton.SetActive(false);
		gameObject.SetActive(false);
		
		if(ShopInvenMgr.Instance.IsActive)
		{
			ShopInvenMgr.Instance.BackFromRecharge();
		}
	}	
	
	/// <summary>
	/// Upgrades the owned rod or line with the current ID and shows a popup with the power or
	/// tension read before and after Upgrade(); a lure ID only brings the button back.
	/// </summary>
	public void SetUpgradePopup()
	{
		if (m_iGetID < 200) //ID가 200 미만 : 획득한 낚시대 업그레이드
		{
			RodData rod = Player.Instance().Inventory.GetRodDataFromID(m_iGetID);
			int beforePower = rod.power;
			rod.Upgrade();
			int afterPower = rod.power;
			
			string str = string.Format(PopupManager.Instance().GetPopupMessage(PopupManager.POPUP_MESSAGE.SAME_ROD_GET_SYSTEM), rod.RodName_lang, beforePower, afterPower);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, str);
		}
		else if(m_iGetID < 300 ) //ID가 200~299 : 획득한 낚시실 업그레이드
		{
			LineData line = Player.Instance().Inventory.GetLineDataFromID(m_iGetID);
			float beforeTension = line.tension;
			line.Upgrade();
			float afterTension = line.tension;
			
			string str = string.Format(PopupManager.Instance().GetPopupMessage(PopupManager.POPUP_MESSAGE.SAME_LINE_GET_SYSTEM), line.LineName_lang, beforeTension, afterTension);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, str);
		}
		
		goButton.SetActive(true);
	}
	
	public void OnYes(bool bYes)
	{
		// An equip-change request goes out only when bEquip is set and the answer was yes; the
		// button is shown in every case.
		if(bEquip && bYes)
		{
			switch(currentGetType)
			{
				case GET_TYPE.ROD: RF2UI_Control.instance().facebook_json.Equip_change((int)TACKLE.ROD, Player.Instance().Inventory.GetRodDataFromID(m_iGetID).longIndex); break;
				case GET_TYPE.LINE: RF2UI_Control.instance().facebook_json.Equip_change((int)TACKLE.LINE, Player.Instance().Inventory.GetLineDataFromID(m_iGetID).longIndex); break;
				case GET_TYPE.LURE: RF2UI_Control.instance().facebook_json.Equip_change((int)TACKLE.LURE, Player.Instance().Inventory.GetLureDataFromID(m_iGetID).longIndex); break;
			}
		}
		
		goButton.SetActive(true);
	}
	
	public void OnClickOK()
	{
		GetItemUI.Instance.CloseGetItem();
	}
	
	/// <summary>
	/// Either tweens the bar from bar_value_from to bar_value_to over 0.15 s, with
	/// OnEndChangeBarValue showing the button at the end, or shows the button straight away.
	/// </summary>
	public void OnFinishOpen()
	{
		if(bar_ani_on)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0, bar_value_from), "to", new Vector2(0, bar_value_to), "time", 0.15f, " delay", 0.1f,"onupdate", "ChangeBarValue","oncomplete", "OnEndChangeBarValue"));
		}
		else
		{
			goButton.SetActive(true);
		}

		goNewCong.SetActive(m_bIsNew);
	}
}
