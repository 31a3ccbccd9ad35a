/*
 * Controls one slot card in the aquarium grid, shown in one of three modes: unopened with an
 * opening price, empty, or holding a growing fish. SetItemInfo takes the slot's AquaSlotData,
 * loads a smaller copy of the fish model and runs SetTimer and SetLockBtn. Update then polls
 * SetTimer until growing completes, at which point the sell button appears and
 * AquariumUI.SetAllSellButton is called. Clicks are forwarded to AquariumUI with the slot
 * position, and the sell-all flow reads GetSellPrice, GetSellPriceGem and SetSellAllFish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AquariumItem : MonoBehaviour
{
	public GameObject goFront;
	public GameObject goEmpty;
	public GameObject goNotOpen;
	public GameObject FishPoint;
	
	/// <summary>
	/// True only while a fish is still growing; Update polls SetTimer only then.
	/// </summary>
	private bool m_bCheckTime = false;
	/// <summary>
	/// Period last passed to SetGiftBtn. The value -1 forces a redraw on the next SetTimer call.
	/// </summary>
	private int m_iGiftPeriod = 0;
	
	//inFish Info
	private int m_iPosition;
	/// <summary>
	/// Model id, possibly replaced by TempAquaFish. It is used for loading and for the rare
	/// completion badge, while sell prices use the slot's own f_id.
	/// </summary>
	private int m_iFishID;
	private int m_iGrow_type;
	//Aqua Nomal, Rare
	private AquaSlotData mAquaSlotData;
	//inFish
	public GameObject infish_QuickDoneBtn;
	public GameObject infish_DoneBtn;
	public GameObject infish_DetailBtn;
	public GameObject infish_EnergyIcon;		//0이면 번개없음 1이면번개
	public UISprite infish_Gauge;				//원그래프 이미지
	public GameObject infish_GiftBoxIcon;		//보상 이미지
	public UILabel infish_labTimer;				//남은시간 라벨
	public UISprite infish_FishGrade;			//어항 등급아이콘 적용
	public UILabel infish_labFishName;
	public GameObject infish_GiftCoin;
	public GameObject infish_GiftBucks;
	public GameObject inFish_GiftDeActive;
	public UILabel infish_labDone;				//판매
	public UILabel infish_labQuickDoneTxt;		//즉시완료
	public UILabel infish_labQuickDoneVaule;
	public UILabel infish_labPrice;
	public UILabel infish_labPriceGem;
	public GameObject inFish_goGauge;
	public GameObject infish_goComplete;
	public GameObject infish_goCompleteRare;
	
	public GameObject infish_priceCoinIcon;
	public GameObject[] inFish_LockBtn;	//잠금 해제 잠금
	
	//empty
	public UILabel empty_labEmpty;
	
	//noopen
	public UILabel noopen_labAdd;
	public UILabel noopne_labPrice;
	
	/// <summary>
	/// Ensures ChangeLayer is started at most once per card, and only once the card is active.
	/// </summary>
	bool bIsChangeLayer = false;
	
	/// <summary>
	/// The Done button is remembered on click so that SetItemEmpty or SetDoneFail can re-enable its
	/// collider.
	/// </summary>
	GameObject sellBtn;
	
	private bool m_bIsOtherAqua = false;
	
	void Awake()
	{
		infish_labDone.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(33);
		empty_labEmpty.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(2);
		noopen_labAdd.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(4);
		infish_labQuickDoneTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(3);
	}

	void Update()
	{
		if (m_bCheckTime)
		{
			SetTimer();
		}
	}
	
	public void SetItemNoOpen(int position)
	{
		m_bCheckTime = false;
		GotchaResultUI.ClearChild(FishPoint.transform);
		m_iPosition = position;
		
		goFront.SetActive(false);
		goEmpty.SetActive(false);
		goNotOpen.SetActive(true);

		noopne_labPrice.text = AquariumUI.Instance.GetOpenPrice(m_iPosition).ToString();

		if (gameObject.activeSelf && !bIsChangeLayer)
		{
			bIsChangeLayer = true;
			StartCoroutine(ChangeLayer());
		}
	}
	
	public void SetItemEmpty(int position)
	{
		m_bCheckTime = false;
		GotchaResultUI.ClearChild(FishPoint.transform);
		// With the data nulled, SetTimer, SetQuickDone, SetReward and SetLock must not run until
		// SetItemInfo supplies data again. m_bCheckTime was cleared first, so Update has already
		// stopped polling.
		mAquaSlotData = null;
		m_iPosition = position;
		// Re-enables a Done button that a previous sell click disabled.
		if (sellBtn != null) sellBtn.GetComponent<Collider>().enabled = true;
		
		goFront.SetActive(false);
		goEmpty.SetActive(true);
		goNotOpen.SetActive(false);
		
		if (gameObject.activeSelf && !bIsChangeLayer)
		{
			bIsChangeLayer = true;
			StartCoroutine(ChangeLayer());
		}
	}
	
	//아이템창 세팅
	public void SetItemInfo(AquaSlotData aquaData, bool bIsOtherUser)
	{
		GotchaResultUI.ClearChild(FishPoint.transform);
		m_bIsOtherAqua = bIsOtherUser;
		mAquaSlotData = aquaData;
		infish_labQuickDoneVaule.text = AquariumUI.Instance.GetQuickDonePrice(mAquaSlotData.end_time).ToString();
		
		m_iPosition = mAquaSlotData.position;
		
		goFront.SetActive(true);
		goEmpty.SetActive(false);
		goNotOpen.SetActive(false);
		
		m_iFishID = mAquaSlotData.f_id;
		// A non-negative TempAquaFish replaces the model id, but the name label, grade icon and
		// sell prices still use f_id.
		if (GlobalData.Instance().TempAquaFish >= 0) m_iFishID = GlobalData.Instance().TempAquaFish;
		m_iGrow_type = mAquaSlotData.f_grow_type;				//기르기 타입 0=눈금, 1=번개
		if (m_iGrow_type == 0)
		{
			infish_EnergyIcon.SetActive(false);					//눈금
			infish_Gauge.spriteName = "gageD_bar_b";			//눈금
			// Same rule as GetSellPriceGem: 2 for grow type 0, 4 for any other type.
			infish_labPriceGem.text = "2";
		}
		else
		{
			infish_EnergyIcon.SetActive(true);					//번개
			infish_Gauge.spriteName = "gageD_bar_y";			//번개
			infish_labPriceGem.text = "4";
		}
		
		m_iGiftPeriod = -1;
		// The -1 stored just above guarantees that SetGiftBtn runs here. SetLockBtn must come
		// after it, because it reads the stored period.
		SetTimer();
		SetLockBtn();
		
		infish_FishGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(mAquaSlotData.f_grade);
		infish_labFishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName(mAquaSlotData.f_id);
		infish_labPrice.text = mAquaSlotData.f_grow_price.ToString();
		
		RawFishData fishData = GlobalData.Instance().GetFishLoadPathFromID(m_iFishID);
		loadFish(fishData);
		
		if (gameObject.activeSelf && !bIsChangeLayer)
		{
			bIsChangeLayer = true;
			StartCoroutine(ChangeLayer());
		}
	}
	
	public void SetTimer()
	{
		//////////////////////////////////////////////////
		//시간 표시
		long now = GotchaUI.UtcNowMilliseconds;
		
		int giftPeriod = 0;
		// Same four periods as the detail panel: 0 before b1_start_time, 1 inside the b1 window, 2
		// after it, and 3 from end_time on, which is checked first.
		if (now >= mAquaSlotData.end_time)
		{
			giftPeriod = 3;
		}
		else if (now >= mAquaSlotData.b1_end_time)
		{
			giftPeriod = 2;
		}
		else if (now >= mAquaSlotData.b1_start_time)
		{
			giftPeriod = 1;
		}
		else
		{
			giftPeriod = 0;
		}
		
		if (m_iGiftPeriod != giftPeriod)
		{
			SetGiftBtn(giftPeriod);
		}
		
		long reminTime = mAquaSlotData.end_time - now;
		if (reminTime > 0)
		{
			inFish_goGauge.SetActive(true);
			infish_goComplete.SetActive(false);
			infish_goCompleteRare.SetActive(false);
			
			// Example: a 600000 ms growth with 150000 ms left gives a ratio of 0.25 and a gauge
			// filled to 0.75.
			float ratio = (float)reminTime / (float)(mAquaSlotData.end_time - mAquaSlotData.start_time);
			
			infish_Gauge.fillAmount = 1f - ratio;
			// The card shows minutes and seconds with end_time shifted by 1000 ms. The detail
			// panel instead shows hours and minutes shifted by 60000 ms.
			infish_labTimer.text = GlobalData.Instance().getReminTimeMMSS(mAquaSlotData.end_time + 1000);
			infish_QuickDoneBtn.SetActive(true);

			infish_DoneBtn.SetActive(false);
			m_bCheckTime = true;
		}
		else
		{
			inFish_goGauge.SetActive(false);
			// The completion badge uses the possibly overridden model id.
			if (RF2UI_Control.instance().IsRareFish(m_iFishID))
			{
				infish_goComplete.SetActive(false);
				infish_goCompleteRare.SetActive(true);
			}
			else
			{
				infish_goComplete.SetActive(true);
				infish_goCompleteRare.SetActive(false);
			}
			
			infish_Gauge.fillAmount = 1f;
			infish_labTimer.text = "00:00";
			
			infish_QuickDoneBtn.SetActive(false);
			
			// GetSellPrice and GetSellPriceGem read this button's active state to decide whether
			// the card counts as sellable.
			infish_DoneBtn.SetActive((mAquaSlotData.f_lock == 0));
			
			m_bCheckTime = false;
			
			// Runs every time SetTimer finds the fish complete. That includes SetItemInfo for an
			// already finished fish and each SetReward call.
			AquariumUI.Instance.SetAllSellButton();
		}

		if (m_bIsOtherAqua)
		{
			infish_QuickDoneBtn.SetActive(false);
			infish_DoneBtn.SetActive(false);
		}
	}
	
	public void SetLockBtn()
	{
		int bLock = mAquaSlotData.f_lock;

		// In other-aquarium mode the sell button is hidden here as well, alongside both lock
		// buttons.
		if (m_bIsOtherAqua)
		{
			inFish_LockBtn[0].SetActive(false);						//잠금해제버튼
			inFish_LockBtn[1].SetActive(false);						//잠금버튼
			//남의 어항은 판매 버튼도 없엠
			infish_DoneBtn.SetActive(false);
			return;
		}

		if (bLock == 0)
		{
			inFish_LockBtn[0].SetActive(true);						//잠금해제버튼
			inFish_LockBtn[1].SetActive(false);						//잠금버튼
		}
		else if (bLock == 1)
		{
			inFish_LockBtn[0].SetActive(false);						//잠금해제버튼
			inFish_LockBtn[1].SetActive(true);						//잠금버튼
		}
		
		// After completion SetTimer no longer runs, so locking or unlocking updates the sell
		// button here.
		if (m_iGiftPeriod == 3)
		{
			infish_DoneBtn.SetActive((mAquaSlotData.f_lock == 0));
		}
	}
	
	public void SetGiftBtn(int period)
	{
		m_iGiftPeriod = period;

		if (m_bIsOtherAqua)
		{
			infish_GiftCoin.SetActive(false);						//Coin보상.
			infish_GiftBucks.SetActive(false);						//Bucks보상.
			inFish_GiftDeActive.SetActive(false);					//없음
			return;
		}

		// A claim button appears only in period 1 with b_reward below 1: coin for b1_type 900 and
		// bucks for 901. Other types leave the icons unchanged. This card has no gift countdown
		// label to toggle.
		if (m_iGiftPeriod == 1)
		{
			if (mAquaSlotData.b_reward < 1)
			{
				if (mAquaSlotData.b1_type == 900)
				{
					infish_GiftCoin.SetActive(true);						//Coin보상.
					infish_GiftBucks.SetActive(false);						//Bucks보상.
					inFish_GiftDeActive.SetActive(false);					//없음
				}
				else if (mAquaSlotData.b1_type == 901)
				{
					infish_GiftCoin.SetActive(false);						//Coin보상.
					infish_GiftBucks.SetActive(true);						//Bucks보상.
					inFish_GiftDeActive.SetActive(false);					//없음
				}
			}
			else
			{
				infish_GiftCoin.SetActive(false);						//Coin보상.
				infish_GiftBucks.SetActive(false);						//Bucks보상.
				inFish_GiftDeActive.SetActive(true);					//없음
			}
		}
		else
		{
			infish_GiftCoin.SetActive(false);						//Coin보상.
			infish_GiftBucks.SetActive(false);						//Bucks보상.
			inFish_GiftDeActive.SetActive(true);					//없음
		}
		
		bool isActive = (m_iGiftPeriod < 2);
		infish_GiftBoxIcon.SetActive(isActive);
	}
	
	public void loadFish( RawFishData fishData )
	{
		Transform mFish =  AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;
		mFish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
		
		mFish.parent = FishPoint.transform;
		
		mFish.localPosition = fishData.fishAlbumPosition;
		mFish.localEulerAngles = fishData.fishAlbumRotation;
		
		Vector3 tempScale = fishData.fishAlbumScale;
		// Card copies are drawn at 60% of the album scale.
		tempScale *= 0.6f;
		mFish.localScale = tempScale;
		mFish.gameObject.GetComponent<FishMaterial>().SetMatrialType(0);

		mFish.gameObject.SetActive(true);
	}
	
	//판매
	public void SetDone(int tempCoin, int tempGem)
	{
		// Coins take precedence, so the gem effect plays only when no coins were paid. With
		// neither, the card empties at once and SetAllSellButton is not called from here.
		if (tempCoin > 0)
		{
			GameObject VFX_Coin =  AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "VFX_GetCoinEff");
			VFX_Coin.transform.parent = RF2UI_Control.instance().VFX_GetReward_Coin.transform.parent;
			VFX_Coin.transform.localPosition = Vector3.zero;
			VFX_Coin.transform.localScale = Vector3.one;
			VFX_Coin.GetComponent<VFX_GetCoin>().ShowEffect(infish_priceCoinIcon.transform.position, tempCoin);
			// The card stays filled for one second; then WaitEmapty empties it and refreshes the
			// sell-all button.
			StartCoroutine(WaitEmapty());
		}
		else if (tempGem > 0)
		{
			GameObject VFX_Coin =  AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "VFX_GetGemEff");
			VFX_Coin.transform.parent = RF2UI_Control.instance().VFX_GetReward_Coin.transform.parent;
			VFX_Coin.transform.localPosition = Vector3.zero;
			VFX_Coin.transform.localScale = Vector3.one;
			VFX_Coin.GetComponent<VFX_GetCoin>().ShowEffectGem(infish_priceCoinIcon.transform.position, tempGem);
			StartCoroutine(WaitEmapty());
		}
		else
		{
			SetItemEmpty(m_iPosition);
		}
	}
	
	IEnumerator WaitEmapty()
	{
		yield return new WaitForSeconds(1f);
		SetItemEmpty(m_iPosition);
		AquariumUI.Instance.SetAllSellButton();
	}
	
	//즉시완료
	public void SetQuickDone()
	{
		// Setting end_time to start_time lets the next polled SetTimer call treat the fish as
		// complete.
		mAquaSlotData.end_time = mAquaSlotData.start_time;
	}
	
	//보상받기
	public void SetReward(int rCount)
	{
		mAquaSlotData.b_reward = rCount;
		// Forces SetTimer to redraw the gift buttons with the new reward count.
		m_iGiftPeriod = -1;
		SetTimer();
	}
	
	//잠금,잠금 해제
	public void SetLock(int fLock)
	{
		mAquaSlotData.f_lock = fLock;
		SetLockBtn();
	}
	
	public void OpenSlot()
	{
		// A newly opened slot starts empty, at the position stored by SetItemNoOpen.
		SetItemEmpty(m_iPosition);
	}
	
	IEnumerator ChangeLayer()
	{
		yield return new WaitForEndOfFrame();
		// The layer is set recursively on the whole card, including models under FishPoint.
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("MapFish"));
	}
	
	public void OnClickBtn(GameObject go)
	{
		switch (go.name)
		{
		case "11_AddSlotBtn":
			AquariumUI.Instance.ClickOpenSlot(m_iPosition, false);
			break;
		case "11_DetailBtn":
			AquariumUI.Instance.ClickDetail(m_iPosition);
			break;
		case "11_DoneBtn":
			sellBtn = go;
			// Disabling the collider blocks repeated sell requests until the slot empties or
			// SetDoneFail runs.
			go.GetComponent<Collider>().enabled = false;
			AquariumUI.Instance.ClickDone(m_iPosition);
			break;
		case "11_QuickBtn":
			AquariumUI.Instance.ClickQuickDone(m_iPosition, mAquaSlotData.end_time);
			break;
		case "13_Gift_Bucks_btn":
			AquariumUI.Instance.ClickReward(m_iPosition);
			break;
		case "13_Gift_Coin_btn":
			AquariumUI.Instance.ClickReward(m_iPosition);
			break;
		case "11_UnLockBtn":
			AquariumUI.Instance.ClickLockSlot(m_iPosition, 1);
			break;
		case "11_LockBtn":
			AquariumUI.Instance.ClickLockSlot(m_iPosition, 0);
			break;
		}			
	}

	//서버가 판매에 실패했을때
	public void SetDoneFail()
	{
		// Expects an earlier Done click to have stored sellBtn.
		sellBtn.GetComponent<Collider>().enabled = true;
	}

	public int GetSellPrice()
	{
		if (m_bIsOtherAqua) return 0;

		// A card is sellable only while it shows a fish and its Done button is active. SetTimer
		// and SetLockBtn allow that only for a complete, unlocked fish outside other-aquarium
		// mode.
		if (goFront.activeSelf && infish_DoneBtn.activeSelf)
		{
			if (!RF2UI_Control.instance().IsRareFish(mAquaSlotData.f_id))
			{
				return mAquaSlotData.f_grow_price;
			}
		}
		return 0;
	}

	public int GetSellPriceGem()
	{
		if (m_bIsOtherAqua) return 0;

		if (goFront.activeSelf && infish_DoneBtn.activeSelf)
		{
			if (RF2UI_Control.instance().IsRareFish(mAquaSlotData.f_id))
			{
				// Rare fish sell for gems: 2 for grow type 0, 4 for any other type.
				if (mAquaSlotData.f_grow_type == 0)
				{
					return 2;
				}
				else
				{
					return 4;
				}
			}
		}
		return 0;
	}

	public void SetSellAllFish(List<RemainPositionData> remain_list)
	{
		// Cards with nothing to sell are skipped entirely.
		if (GetSellPrice() == 0 && GetSellPriceGem() == 0) return;

		int index = remain_list.FindIndex(x => x.position == m_iPosition);

		// remain_list names the positions that stay, so a sellable card whose position is missing
		// is removed. Example: if remain_list holds 2 and 5, a sellable card at position 3 calls
		// RemoveFishByAllSell(3).
		if (index < 0) AquariumUI.Instance.RemoveFishByAllSell(m_iPosition);
	}
}
