/*
 * Drives the detail panel for one aquarium slot. SetDetail keeps an AquaSlotData reference, fills
 * the labels, loads the fish model under FishPoint and runs SetTimer and SetLockBtn. While growing
 * is unfinished, Update keeps calling SetTimer, which maps the current time to one of four gift
 * periods and redraws the gauge, timer and buttons. SetQuickDone, SetReward and SetLock edit the
 * shared slot data while the panel is open; SetDone and ClosePanel tear the panel down and hand
 * control back to AquariumUI. In other-aquarium mode the sell, quick-done, lock and gift buttons
 * stay hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AquaDetail : MonoBehaviour
{
	//편의상 PrefabBundle을이용해 읽은 Fish게임오브젝트의 Transform을 trf_Fish로 두고 사용함.
	Transform trf_Fish;
	public GameObject FishPoint;
	public UILabel labWeightTxt;		//수족관체중.
	public UILabel labGrowType;			//기르기.
	public UILabel labQuickDoneTxt;		//즉시완료
	public UILabel labDone;				//판매
	public GameObject QuickDoneBtn;		//즉시완료 버튼
	public GameObject DoneBtn;			//판매 버튼
	public GameObject EnergyIcon;		//0이면 번개없음 1이면번개
	public UISprite Gauge;				//원그래프 이미지
	public GameObject GiftBoxIcon;		//보상 이미지
	public UILabel labTimer;			//남은시간 라벨
	public UISprite FishGrade;			//상세보기 내물고기 등급아이콘 적용
	
	public UILabel labFishName;
	public GameObject GiftCoin;
	public GameObject GiftBucks;
	public GameObject GiftDeActive;
	public UILabel labWeightBaseValue;
	public UILabel labWeightMaxValue;
	public UILabel labPriceTxt;
	public GameObject goLastPriceNoRare;
	public UILabel labPrice;
	public GameObject goLastPriceRare;
	public UILabel labPriceRare;
	public UILabel labQuickDonePrice;
	
	// 완료시 상태
	public UILabel labWeightTxt_complete;		//수족관체중.
	public UILabel labWeightValue_complete;
	public GameObject goNotComplete;
	public GameObject goComplete;
	public GameObject[] LockBtn;	//잠금 해제 잠금
	
	public UILabel labGiftTimer;
	
	/// <summary>
	/// Last period passed to SetGiftBtn, from 0 to 3. The value -1 forces the next SetTimer to
	/// redraw the gift buttons, because computed periods are never -1.
	/// </summary>
	private int m_iGiftPeriod = 0;
	/// <summary>
	/// True only while growing is unfinished; Update polls SetTimer only then.
	/// </summary>
	private bool m_bCheckTime = false;
	private AquaSlotData mAquaData;
	
	/// <summary>
	/// Set by SetDetail. When true, SetTimer, SetLockBtn and SetGiftBtn hide every action button.
	/// </summary>
	private bool m_bIsOtherAqua = false;
	
	void Start()
	{
	}
	
	void Update()
	{
		if (m_bCheckTime)
		{
			SetTimer();
		}
	}

	public void SetLocalize()
	{
		labWeightTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(6);
		labWeightTxt_complete.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(6);
		labDone.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(33);
		labPriceTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(8);
		labQuickDoneTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(3);
	}

	public void DestroyFish()
	{
		if (trf_Fish != null)
		{
			try
			{
				Destroy(trf_Fish.gameObject);
				trf_Fish = null;
			}
			catch {}
		}
	}
	//상세정보창 세팅
	public void SetDetail(AquaSlotData aquaData, bool isOtherAqua)
	{
		if (mAquaData != null) mAquaData = null;
		m_bIsOtherAqua = isOtherAqua;
		mAquaData = aquaData;

		labQuickDonePrice.text = AquariumUI.Instance.GetQuickDonePrice(mAquaData.end_time).ToString();

		int fid = aquaData.f_id;
		// A non-negative TempAquaFish overrides which model loads and the rare check. The name
		// label and grade icon keep using f_id.
		if (GlobalData.Instance().TempAquaFish >= 0) fid = GlobalData.Instance().TempAquaFish;

		int growType = mAquaData.f_grow_type;				//기르기 타입 0=눈금, 1=번개
		float weightMulti = 0f;
		if (growType == 0)
		{
			//눈금
			EnergyIcon.SetActive(false);					//눈금쓰면 번개 아이콘 = false
			Gauge.spriteName = "gageD_bar_b";				//눈금쓰면 원형바 Blue
			// The multiplier scales base weight to the shown maximum. For example, a base of 3.5
			// gives 5.25 for grow type 0 and 7.00 for any other grow type.
			weightMulti = 1.5f;
			labGrowType.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(5);
		}
		else
		{
			//번개
			EnergyIcon.SetActive(true);						//번개쓰면 번개 아이콘 = true
			Gauge.spriteName = "gageD_bar_y";				//번개쓰면 원형바 Yellow
			weightMulti = 2.0f;
			labGrowType.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(6);
		}

		//////////////////////////////////////////////////
		//시간 표시
		m_iGiftPeriod = -1;
		// m_iGiftPeriod was just set to -1, so this call always runs SetGiftBtn. SetLockBtn must
		// follow, because it reads the period that SetGiftBtn stored.
		SetTimer();
		SetLockBtn();

		FishGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(mAquaData.f_grade);

		labFishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName(mAquaData.f_id);

		//normal
		labWeightBaseValue.text = mAquaData.f_base_we + " " + RF2UI_Control.instance().m_SourceTextData.GetLbs();
		// f_base_we is a string and must parse as a float under the current culture; otherwise
		// float.Parse throws.
		float maxWeight = float.Parse(mAquaData.f_base_we) * weightMulti;
		labWeightMaxValue.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(maxWeight));
		//컴플릿
		labWeightValue_complete.text = labWeightMaxValue.text;
		labPrice.text = mAquaData.f_grow_price.ToString();
		// The rare price label is 2 for grow type 0 and 4 otherwise, the same rule
		// AquariumItem.GetSellPriceGem uses.
		labPriceRare.text = (growType == 0)? "2":"4";
		if (RF2UI_Control.instance().IsRareFish(fid))
		{
			goLastPriceNoRare.SetActive(false);
			goLastPriceRare.SetActive(true);
		}
		else
		{
			goLastPriceNoRare.SetActive(true);
			goLastPriceRare.SetActive(false);
		}

		gameObject.SetActive(true);
		//수족관 내 물고기 데이터에서 로드하여 그려줌.
		DestroyFish();
		// The previous model was destroyed just above, so only one fish sits under FishPoint. The
		// prefab's first child must carry a Rigidbody, whose gravity is switched off so the model
		// stays in place.
		RawFishData fishData = GlobalData.Instance().GetFishLoadPathFromID(fid);
		trf_Fish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;
		trf_Fish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;

		trf_Fish.parent = FishPoint.transform;
		
		trf_Fish.localPosition = fishData.fishAlbumPosition;
		trf_Fish.localEulerAngles = fishData.fishAlbumRotation;
		
		trf_Fish.localScale = fishData.fishAlbumScale;

		trf_Fish.gameObject.SetActive(true);

		// StartCoroutine needs an active object, which the SetActive(true) above ensures.
		StartCoroutine(ChangeLayer());
	}

	IEnumerator ChangeLayer()
	{
		yield return new WaitForEndOfFrame();
		// NGUITools.SetLayer works recursively on FishPoint's grandparent, so the freshly parented
		// fish is included. FishPoint needs at least two ancestors.
		NGUITools.SetLayer(FishPoint.transform.parent.parent.gameObject, LayerMask.NameToLayer("MapFish"));
	}

	public void SetTimer()
	{
		//////////////////////////////////////////////////
		//시간 표시
		long now = GotchaUI.UtcNowMilliseconds;

		int giftPeriod = 0;
		// Boundaries are checked from latest to earliest, so end_time wins even if it comes before
		// the b1 window. Period 0 is before b1_start_time, 1 is inside the b1 window, 2 is after
		// it, and 3 starts once growing is complete.
		if (now >= mAquaData.end_time)
		{
			giftPeriod = 3;
		}
		else if (now >= mAquaData.b1_end_time)
		{
			giftPeriod = 2;
		}
		else if (now >= mAquaData.b1_start_time)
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

		long reminTime = mAquaData.end_time - now;
		if (reminTime > 0)
		{
			// Example: start 0, end 100000 and now 25000 give a remaining time of 75000, a ratio
			// of 0.75 and a gauge filled to 0.25.
			float ratio = (float)reminTime / (float)(mAquaData.end_time - mAquaData.start_time);
			Gauge.fillAmount = 1f - ratio;
			labTimer.text = GlobalData.Instance().getReminTimeHHMM(mAquaData.end_time + 60000);
			// This countdown is refreshed only in period 0, the only period in which SetGiftBtn
			// shows labGiftTimer.
			if (labGiftTimer.gameObject.activeSelf && m_iGiftPeriod == 0)
			{
				labGiftTimer.text = GlobalData.Instance().getReminTimeHHMM(mAquaData.b1_start_time + 60000);
			}
			QuickDoneBtn.SetActive(true);
			DoneBtn.SetActive(false);

			m_bCheckTime = true;
			goComplete.SetActive(false);
			goNotComplete.SetActive(true);
		}
		else
		{
			Gauge.fillAmount = 1f;
			labTimer.text = "00:00";
			QuickDoneBtn.SetActive(false);
			// A completed fish gets a sell button only while f_lock is 0.
			DoneBtn.SetActive((mAquaData.f_lock == 0));
			// Clearing the flag stops Update from polling once growing is complete.
			m_bCheckTime = false;

			goComplete.SetActive(true);
			goNotComplete.SetActive(false);
		}

		// Applied last so it overrides both branches above.
		if (m_bIsOtherAqua)
		{
			QuickDoneBtn.SetActive(false);
			DoneBtn.SetActive(false);
		}
	}

	public void SetLockBtn()
	{
		if (m_bIsOtherAqua)
		{
			LockBtn[0].SetActive(false);						//잠금해제버튼
			LockBtn[1].SetActive(false);						//잠금버튼
			return;
		}

		// Lock values other than 0 and 1 leave both lock buttons as they were.
		int bLock = mAquaData.f_lock;
		if (bLock == 0)
		{
			LockBtn[0].SetActive(true);						//잠금해제버튼
			LockBtn[1].SetActive(false);						//잠금버튼
		}
		else if (bLock == 1)
		{
			LockBtn[0].SetActive(false);						//잠금해제버튼
			LockBtn[1].SetActive(true);						//잠금버튼
		}

		// After completion SetTimer no longer runs, so a lock change has to toggle the sell button
		// here.
		if (m_iGiftPeriod == 3)
		{
			DoneBtn.SetActive((mAquaData.f_lock == 0));
		}
	}

	public void SetGiftBtn(int period)
	{
		m_iGiftPeriod = period;
		if (m_bIsOtherAqua)
		{
			GiftCoin.SetActive(false);
			GiftBucks.SetActive(false);
			GiftDeActive.SetActive(false);
			labGiftTimer.gameObject.SetActive(false);
			return;
		}

		// Only period 1 with b_reward below 1 shows a claim button: coin for b1_type 900 and bucks
		// for 901. Any other type leaves all three icons in their previous state.
		if (m_iGiftPeriod == 1)
		{
			if (mAquaData.b_reward < 1)
			{
				if (mAquaData.b1_type == 900)
				{
					GiftCoin.SetActive(true);						//Coin보상.
					GiftBucks.SetActive(false);					//Bucks보상.
					GiftDeActive.SetActive(false);					//없음
				}
				else if (mAquaData.b1_type == 901)
				{
					GiftCoin.SetActive(false);						//Coin보상.
					GiftBucks.SetActive(true);					//Bucks보상.
					GiftDeActive.SetActive(false);					//없음
				}
			}
			else
			{
				GiftCoin.SetActive(false);						//Coin보상.
				GiftBucks.SetActive(false);					//Bucks보상.
				GiftDeActive.SetActive(true);					//없음
			}
		}
		else
		{
			GiftCoin.SetActive(false);						//Coin보상.
			GiftBucks.SetActive(false);					//Bucks보상.
			GiftDeActive.SetActive(true);					//없음
		}
		
		if (m_iGiftPeriod == 0)
		{
			labGiftTimer.gameObject.SetActive(true);
		}
		else
		{
			labGiftTimer.gameObject.SetActive(false);
		}

		// The gift box shows for periods 0 and 1, that is, until the b1 window ends.
		bool isActive = (m_iGiftPeriod < 2);
		GiftBoxIcon.SetActive(isActive);
	}
	
	//판매
	public void SetDone()
	{
		if (gameObject.activeSelf) ClosePanel();
	}
	
	//즉시완료
	public void SetQuickDone()
	{
		// Moving end_time back to start_time lets the still-running Update poll see the growth as
		// finished on its next SetTimer call, once the clock has passed start_time.
		if (gameObject.activeSelf) mAquaData.end_time = mAquaData.start_time;
	}
	
	//보상받기
	public void SetReward(int rCount)
	{
		if (gameObject.activeSelf)
		{
			mAquaData.b_reward = rCount;
			// Resetting the period forces SetTimer to redraw the gift buttons with the new reward
			// count even though the period itself is unchanged.
			m_iGiftPeriod = -1;
			SetTimer();
		}
	}
	
	//잠금,잠금 해제
	public void SetLock(int fLock)
	{
		if (gameObject.activeSelf)
		{
			mAquaData.f_lock = fLock;
			SetLockBtn();
		}
	}
	
	public void ClosePanel()
	{
		// The poll flag is cleared before the data is nulled, so Update cannot run SetTimer on a
		// null slot.
		m_bCheckTime = false;
		if (mAquaData != null) mAquaData = null;
		DestroyFish();
		gameObject.SetActive(false);
		AquariumUI.Instance.BackFromDetail();
	}	
	
	public void OnClickDetail(GameObject go)
	{
		// Buttons are matched by GameObject name, so a renamed button in the scene is simply
		// ignored. Both gift buttons send the same reward request.
		switch (go.name)
		{
		case "3_DetailBackBtn":
			ClosePanel();
			break;
		case "11_SellBtn":
			AquariumUI.Instance.ClickDone(mAquaData.position);
			break;
		case "11_QuickBtn":
			AquariumUI.Instance.ClickQuickDone(mAquaData.position, mAquaData.end_time);
			break;
		case "13_Gift_Bucks_btn":
			AquariumUI.Instance.ClickReward(mAquaData.position);
			break;
		case "13_Gift_Coin_btn":
			AquariumUI.Instance.ClickReward(mAquaData.position);
			break;
		case "11_UnLockBtn":
			AquariumUI.Instance.ClickLockSlot(mAquaData.position, 1);
			break;
		case "11_LockBtn":
			AquariumUI.Instance.ClickLockSlot(mAquaData.position, 0);
			break;
		}			
	}
}
