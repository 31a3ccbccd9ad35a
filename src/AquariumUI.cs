/*
 * Runs the aquarium screen. It requests slot data from the server through RF2UI_Control's shared
 * facebook_json sender using numeric request codes. The JSON reply is deserialized into
 * aquaInfoData, one AquariumItem is built per visible slot, and aquaMgr spawns the fish. Each
 * click handler stores its target in SelectedPosition (and SendLock) before sending, because the
 * Json_ request classes copy those fields from the singleton in their constructors; the matching
 * callback then updates aquaInfoData, the item list and the detail view. The same screen also
 * shows another user's aquarium, tracked by m_bIsUserAqua, and m_iAfterAction records which screen
 * to bring back on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class AquariumUI : MonoBehaviour 
{
	public const int GEM_PRICE_NORMAL = 2;
	public const int GEM_PRICE_ENERGY = 4;

	#region Field
	public UILabel[] labLocalize;
	public UILabel labFishCount;
	public GameObject goAquariumPanel;
	public GameObject goAquaBg;
	public GameObject goInfoBar;
	public AquaDetail mAquaDetail;
	public GameObject aquaBtnRedDot;
	public GameObject aquaBtnRedDotBattle;
	public GameObject goAllSellBtn;

	public UIButtonMessage[] btn_message;

	private static AquariumUI sInstance = null;
	public AquaInfoData aquaInfoData;
	public UIScrollView mScrollView;
	public UIGrid mGrid;
	public Camera mainUICamera;
	public Camera aquaCamera;
	private List<AquariumItem> mAquariumItemList = new List<AquariumItem>();
	public int SelectedPosition;
	public int SendLock;

	/// <summary>
	/// OpenUserAquarium also uses 3 (friend panel) and 4 (time attack), and CloseAquariumUI reads
	/// the value to decide which screen to restore.
	/// </summary>
	private int m_iAfterAction = 0;		//0없음 1챔피언쉽 2라이벌

	/// <summary>
	/// True while another user's aquarium is shown: InitItem adds no extra locked slot, the
	/// all-sell button stays hidden, and closing first resyncs the player's own data.
	/// </summary>
	private bool m_bIsUserAqua = false;
	/// <summary>
	/// Set while the close-time resync is in flight, so repeated back presses are ignored until
	/// OnSynchAquaDataClose clears it.
	/// </summary>
	private bool m_bIsSynckClose = false;

	[HideInInspector]
	public string UserAquaNickName;
	public int UserAquaUindex;
	#endregion

	#region Instance
	/// <summary>
	/// Looks the component up once with FindObjectOfType and caches it; it yields null while none
	/// exists in the scene.
	/// </summary>
	public static AquariumUI Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType(typeof(AquariumUI)) as AquariumUI;
			}
			return sInstance;
		}
	}
	#endregion

	public AquaMgr aquaMgr;

	/// <summary>
	/// The aquarium camera stays off until a 9001 reply opens the screen. The background sync only
	/// feeds the red-dot badges. Every button message is rerouted to RF2UI_Control's OnClickBTN.
	/// </summary>
	void Awake()
	{
		aquaCamera.enabled = false;

		StartCoroutine(SendAquaSync());

		for(int i = 0; i < btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().gameObject;
			btn_message[i].functionName = "OnClickBTN";
		}
	}

	public void ChangeLang()
	{
		labLocalize[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(0);
		labLocalize[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(15);

		mAquaDetail.SetLocalize();
	}

	/// <summary>
	/// Maps server slots onto grid items by 1-based position: item index i shows position i+1.
	/// Example: aquaLimit 10, aquaMax 4, fish at positions 1 and 3 gives checkPosition
	/// [0,-1,1,-1,-2,-2,-2,-2,-2,-2]. The own aquarium then builds 5 items: fish, empty, fish,
	/// empty, locked. Every fish position must lie within 1..aquaLimit or the array write throws.
	/// </summary>
	public void InitItem()
	{
		GotchaResultUI.ClearChild(mGrid.transform);

		// -2 marks slots beyond aquaMax (not yet bought), -1 an open empty slot; any other value
		// is an index into aqua_list.
		int[] checkPosition = new int[aquaInfoData.data.aquaLimit];
		for(int i = 0; i < checkPosition.Length; i++)
		{
			if(i >= aquaInfoData.data.aquaMax)
				checkPosition[i] = -2;
			else
				checkPosition[i] = -1;
		}

		int count = aquaInfoData.data.aqua_list.Count;
		int pos = 0;
		for(int i = 0; i < count; i++)
		{
			pos = aquaInfoData.data.aqua_list[i].position - 1;
			checkPosition[pos] = i;
		}

		// In the player's own aquarium, one locked slot past aquaMax is appended so the next slot
		// can be bought; a friend's view shows only opened slots.
		count = aquaInfoData.data.aquaMax;

		if(!m_bIsUserAqua)
		{
			if(count < aquaInfoData.data.aquaLimit)
				count += 1;
		}

		// Later callbacks index this list with SelectedPosition-1, so it must stay in slot order.
		mAquariumItemList.Clear();

		for(int i = 0; i < count; i++)
		{
			GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "Aquarium_Item"); 
			go.transform.parent = mGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;

			AquariumItem script = go.GetComponent<AquariumItem>();
			mAquariumItemList.Add(script);

			if(checkPosition[i] == -2)
			{
				script.SetItemNoOpen(i+1);
			}
			else if(checkPosition[i] == -1)
			{
				script.SetItemEmpty(i+1);
			}
			else
			{
				script.SetItemInfo(aquaInfoData.data.aqua_list[checkPosition[i]], m_bIsUserAqua);
				aquaMgr.MakeAquaFish(aquaInfoData.data.aqua_list[checkPosition[i]].position, aquaInfoData.data.aqua_list[checkPosition[i]].f_id);
			}
		}
		mGrid.Reposition();
		mScrollView.ResetPosition();

		SetAllSellButton();
	}
	#region Open
	/// <summary>
	/// Handles the 9001 reply requested by OpenAquarium. A ret of 0 shows general popup 32; only a
	/// ret of 1 opens the screen. The block panel is lowered whatever ret is.
	/// </summary>
	void OnGetAquaInfo(string wwwdata)
	{
		if(aquaInfoData != null)
		{
			aquaInfoData = null;
		}
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		if(aquaInfoData.ret == 0)
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			// When opened from the battle result (2), that result's front panel and the main UI
			// camera are hidden; CloseAquariumUI turns them back on.
			if(m_iAfterAction == 2)
			{
				RF2UI_Control.instance().BattleResult_grp.FrontPanel.SetActive(false);
				mainUICamera.enabled = false;
			}

			RF2UI_Control.instance().SetOffBackground();
			RF2UI_Control.instance().Root_grp[0].SetActive(false);
			if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			{
				BattleUI.Instance().OpenGotcha();
			}

			aquaCamera.enabled = true;

			goAquariumPanel.SetActive(true);
			goInfoBar.SetActive(true);
			goAquaBg.SetActive(true);

			labFishCount.text = aquaInfoData.data.aqua_list.Count.ToString() + " / " + aquaInfoData.data.aquaMax.ToString();

			InitItem();

			StartCoroutine(ChangeLayer());

			if(TutorialMgr.Instance().IsPlayingTutorial(3))
			{
				TutorialMgr.Instance().NextTutorialWithWait(0.4f);
			}

			aquaMgr.gameObject.SetActive(true);
		}

		RF2UI_Control.instance().blockPanel.SetActive(false);
	}

	/// <summary>
	/// Waits for the end of the frame so the items InitItem created in this frame are under the
	/// scroll view when the whole subtree is moved to the MapFish layer.
	/// </summary>
	IEnumerator ChangeLayer()
	{
		yield return new WaitForEndOfFrame();

		NGUITools.SetLayer(mScrollView.gameObject, LayerMask.NameToLayer("MapFish"));
	}

	/// <summary>
	/// Raises the block panel, which OnGetAquaInfo lowers once the 9001 reply arrives.
	/// </summary>
	public void OpenAquarium(int afterActicon)
	{
		m_bIsUserAqua = false;
		m_iAfterAction = afterActicon;
		RF2UI_Control.instance().blockPanel.SetActive(true);
		labLocalize[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(0);
		RF2UI_Control.instance().facebook_json.SetJsonData(9001, true, OnGetAquaInfo);
	}
	#endregion
	
	#region Close
	/// <summary>
	/// Tears the screen down and restores the caller. For the own aquarium only value 2 restores
	/// anything (the battle result). For a friend's aquarium, values 1 to 4 reopen the
	/// championship, rival, friend or time-attack screen, and 0 restores nothing.
	/// </summary>
	public void CloseAquariumUI()
	{
		RF2UI_Control.instance().BackFromGotchaAqua();

		GotchaResultUI.ClearChild(mGrid.transform);
		mGrid.transform.DetachChildren();

		mScrollView.ResetPosition();

		aquaCamera.enabled = false;
		goAquariumPanel.SetActive(false);
		goInfoBar.SetActive(false);
		goAquaBg.SetActive(false);

		aquaMgr.ExitAqua();
		aquaMgr.gameObject.SetActive(false);

		if(!m_bIsUserAqua)
		{
			if(m_iAfterAction == 2)
			{
				RF2UI_Control.instance().BattleResult_grp.FrontPanel.SetActive(true);
				mainUICamera.enabled = true;
			}
		}
		else
		{
			if(m_iAfterAction == 1)
			{
				ChampionShipPopup.Instance.gameObject.SetActive(true);
			}
			else if(m_iAfterAction == 2)
			{
				RivalPopup.Instance.gameObject.SetActive(true);
			}
			else if(m_iAfterAction == 3)
			{
				Friend_Panel.Instance.BackFromAquarium();
			}
			else if(m_iAfterAction == 4)
				TimeAttackPopup.Instance.gameObject.SetActive(true);
		}
		
		GlobalData.Instance().UnLoadResource();
	}

	/// <summary>
	/// For a friend's aquarium the player's own data is resynced first, and SendAquaSyncClose
	/// closes the screen when the reply arrives.
	/// </summary>
	public void OnClickAquarium(GameObject go)
	{
		switch(go.name)
		{
		case "AquariumBackBtn":
			{
				if(m_bIsSynckClose)
					return;

				if(m_bIsUserAqua)
				{
					m_bIsSynckClose = true;
					StartCoroutine(SendAquaSyncClose());
				}
				else
					CloseAquariumUI();
			}
			break;
		}
	}
	#endregion

	#region Slot
	/// <summary>
	/// Linear search of the extension price list by position. It returns 0 when the position is not
	/// listed, and ClickOpenSlot treats 0 as affordable.
	/// </summary>
	public int GetOpenPrice(int position)
	{
		int count = aquaInfoData.data.aqua_extension_price_list.Count;

		int result = 0;

		for(int i = 0; i < count; i++)
		{
			if(position == aquaInfoData.data.aqua_extension_price_list[i].position)
			{
				result = aquaInfoData.data.aqua_extension_price_list[i].bucks;
				break;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Clicks on positions without a fish are ignored.
	/// </summary>
	public void ClickDetail(int position)
	{
		AquaSlotData data = aquaInfoData.data.aqua_list.Find(x => x.position == position);

		if(data != null)
		{
			goAquariumPanel.SetActive(false);
			mAquaDetail.SetDetail(data, m_bIsUserAqua);
		}
	}

	public void BackFromDetail()
	{
		mAquaDetail.gameObject.SetActive(false);
		goAquariumPanel.SetActive(true);
	}
	#endregion
	#region sync
	/// <summary>
	/// Reply to the background sync started in Awake; it refreshes only the red dots and rebuilds
	/// no UI.
	/// </summary>
	void OnSynchAquaData(string wwwdata)
	{
		if(aquaInfoData != null)
		{
			aquaInfoData = null;
		}
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		if(aquaInfoData.ret == 0)
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			CheckAquaRedDot();
		}
	}
	
	/// <summary>
	/// Waits one frame, then polls each frame until the sender is not locked and bEnd4008 is set,
	/// and only then sends 9001 so it does not collide with another request.
	/// </summary>
	IEnumerator SendAquaSync()
	{
		yield return null;
		RF2Facebook_Json sender = RF2UI_Control.instance().facebook_json;
		while(sender.getNetworkLocks() || !sender.bEnd4008)
		{
			yield return null;
		}
		
		sender.SetJsonData(9001, false, OnSynchAquaData);
	}
	#endregion
	/// <summary>
	/// Updates the data list only; no grid item or fish object is created here.
	/// </summary>
	public void AddFish(AquaSlotData data)
	{
		aquaInfoData.data.aqua_list.Add(data);
	}

	#region Quick Done
	/// <summary>
	/// endTime is in UTC milliseconds. At 120 s or less left the price is 0; above that it is one
	/// per started 300 s: 121 s gives 1, 300 s gives 1, 301 s gives 2, 601 s gives 3. From 5701 s
	/// it is capped at 20.
	/// </summary>
	public int GetQuickDonePrice(long endTime)
	{
		long timeCurrent = GotchaUI.UtcNowMilliseconds;
		
		int remainSec = (int)((endTime - timeCurrent) / 1000);
		
		int result = 0;
		if(remainSec <= 120)
			result = 0;
		else
			result = ((remainSec - 1) / 300) + 1;
		
		if(result > 20)
			result = 20;
		
		return result;
	}

	/// <summary>
	/// The balance is checked locally before sending. When bucks are short, general popup 4 opens
	/// with yes/no buttons instead.
	/// </summary>
	public void ClickQuickDone(int position, long end_time)
	{
		int price = GetQuickDonePrice(end_time);

		if((int)Player.Instance().Bucks >= price)
		{
			SelectedPosition = position;
			RF2UI_Control.instance().facebook_json.SetJsonData(9003, true, OnResultQuickDone);
		}
		else
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
	}

	/// <summary>
	/// Setting end_time back to start_time makes the fish count as finished, since CheckAquaRedDot
	/// compares the current time against end_time.
	/// </summary>
	void OnResultQuickDone(string wwwdata)
	{
		Result_9003 resultData = JsonReader.Deserialize<Result_9003>(wwwdata);
		
		if(resultData.ret == 1)
		{
			Player.Instance().Bucks = resultData.data.bucks;

			int basePos = aquaInfoData.data.aqua_list.FindIndex(x => x.position == SelectedPosition);
			if(basePos >= 0)
			{
				aquaInfoData.data.aqua_list[basePos].end_time = aquaInfoData.data.aqua_list[basePos].start_time;
			}

			mAquariumItemList[SelectedPosition-1].SetQuickDone();
			mAquaDetail.SetQuickDone();
			SetAllSellButton();
		}
		else
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	#endregion

	#region Reward
	public void ClickReward(int position)
	{
		SelectedPosition = position;
		RF2UI_Control.instance().facebook_json.SetJsonData(9004, true, OnResultReward);
	}

	/// <summary>
	/// The server's b_reward is stored on the slot. Only when it equals 1 are the icon type and
	/// amount taken from the slot's b1 fields; otherwise the popup shows 0. Type 900 selects icon 0
	/// and 901 icon 1; any other type leaves the icon as it was.
	/// </summary>
	void OnResultReward(string wwwdata)
	{
		Result_9004 resultData = JsonReader.Deserialize<Result_9004>(wwwdata);
		
		if(resultData.ret == 1)
		{
			Player.Instance().GetTempBucks = resultData.data.bucks;
			Player.Instance().GetTempCoins = resultData.data.SC;

			int brs = resultData.data.b_reward;
			int basePos = aquaInfoData.data.aqua_list.FindIndex(x => x.position == SelectedPosition);
			int bCount = 0, bType = 0;

			if(basePos >= 0)
			{
				aquaInfoData.data.aqua_list[basePos].b_reward = brs;

				if(brs == 1)
				{
					bType = aquaInfoData.data.aqua_list[basePos].b1_type;
					bCount = aquaInfoData.data.aqua_list[basePos].b1_value;
				}
			}

			mAquariumItemList[SelectedPosition-1].SetReward(brs);
			mAquaDetail.SetReward(brs);

			if(bType == 900)
				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(0);
			else if(bType == 901)
				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(1);

			RF2UI_Control.instance().popup_control.SetRewardPopup_Value(bCount.ToString());

			RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
		}
		else
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	#endregion

	#region Get Fish
	public void ClickDone(int position)
	{
		SelectedPosition = position;
		RF2UI_Control.instance().facebook_json.SetJsonData(9005, true, OnResultDone);
	}

	/// <summary>
	/// The gain is derived by comparing the returned totals with Player. Example: Coins 1000 and SC
	/// 1250 give a coin gain of 250, and bucks is zeroed. Only when coins are unchanged but bucks
	/// differ is it a bucks gain (isB1R1, icon 1). With both unchanged the gain is 0.
	/// </summary>
	void OnResultDone(string wwwdata)
	{
		Result_9005 resultData = JsonReader.Deserialize<Result_9005>(wwwdata);
		
		if(resultData.ret == 1)
		{
			Player p = Player.Instance();

			int sc = resultData.data.SC;
			int bucks = resultData.data.bucks;

			int basePos = aquaInfoData.data.aqua_list.FindIndex(x => x.position == SelectedPosition);

			bool isB1R1 = false;
			int getValue = 0;
			if(sc != p.Coins)
			{
				getValue = sc - p.Coins;
				bucks = 0;
			}
			else if(bucks != p.Bucks)
			{
				getValue = bucks - p.Bucks;
				sc = 0;
				isB1R1 = true;
			}

			if(basePos >= 0)
			{
				int pos = aquaInfoData.data.aqua_list[basePos].position;
				aquaInfoData.data.aqua_list.RemoveAt(basePos);
				aquaMgr.RemoveAquaFish(pos);
				labFishCount.text = aquaInfoData.data.aqua_list.Count.ToString() + " / " + aquaInfoData.data.aquaMax.ToString();
			}

			// With the detail view open, this method shows the reward popup itself. Otherwise the
			// grid item receives the one nonzero total and the other as 0.
			if(mAquaDetail.gameObject.activeSelf)
			{
				mAquariumItemList[SelectedPosition-1].SetDone(0, 0);
				mAquaDetail.SetDone();
				Player.Instance().GetTempBucks = resultData.data.bucks;
				Player.Instance().GetTempCoins = resultData.data.SC;

				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(isB1R1 ? 1 : 0);
				RF2UI_Control.instance().popup_control.SetRewardPopup_Value(getValue.ToString());
				RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
			}
			else
			{
				mAquariumItemList[SelectedPosition-1].SetDone(sc, bucks);
			}
			SetAllSellButton();
		}
		else
		{
			// On failure the item is told to reset its pending collect state before the error
			// popup.
			mAquariumItemList[SelectedPosition-1].SetDoneFail();
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	#endregion

	#region Open Slot
	/// <summary>
	/// fromFishTank is kept in m_bIsOpenFromResult so OpenSlot knows whether to notify the
	/// fish-tank panel instead of the grid.
	/// </summary>
	public void ClickOpenSlot(int position, bool fromFishTank)
	{
		int price = GetOpenPrice(position);
		
		if((int)Player.Instance().Bucks >= price)
		{
			SelectedPosition = position;
			m_bIsOpenFromResult = fromFishTank;
			RF2UI_Control.instance().facebook_json.SetJsonData(9006, true, OnResultOpenSlot);
		}
		else
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(4, RF2UI_Popup_Control.PopupType.PB_YESNO);
	}

	void OnResultOpenSlot(string wwwdata)
	{
		Result_9006 resultData = JsonReader.Deserialize<Result_9006>(wwwdata);
		
		if(resultData.ret == 1)
		{
			Player.Instance().Bucks = resultData.data.bucks;

			OpenSlot(SelectedPosition);
		}
		else
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	
	/// <summary>
	/// aquaMax grows by one in both paths. In the grid path the bought item opens, and a new locked
	/// item is appended while aquaMax is below aquaLimit; it lands at list index position, matching
	/// slot position+1. It is placed at y = -340 × position without Reposition, so opening slot 5
	/// puts slot 6 at y -1700.
	/// </summary>
	public void OpenSlot(int position)
	{
		aquaInfoData.data.aquaMax += 1;

		if(m_bIsOpenFromResult)
		{
			RF2UI_Control.instance().goGoToAqua.GetComponent<FishTankToAquaPanel>().OpenAquaComplete();
		}
		else
		{
			mAquariumItemList[position-1].OpenSlot();

			if(aquaInfoData.data.aquaMax < aquaInfoData.data.aquaLimit)
			{
				GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "Aquarium_Item");
				go.transform.parent = mGrid.transform;
				go.transform.localScale = Vector3.one;
				Vector3 pos = Vector3.zero;
				pos.y = -340 * position;
				go.transform.localPosition = pos;
				AquariumItem script = go.GetComponent<AquariumItem>();
				mAquariumItemList.Add(script);
				script.SetItemNoOpen(position+1);
			}

			labFishCount.text = aquaInfoData.data.aqua_list.Count.ToString() + " / " + aquaInfoData.data.aquaMax.ToString();
		}
	}
	#endregion

	#region Type
	/// <summary>
	/// SendLock is copied by the Json_9007 constructor together with SelectedPosition.
	/// </summary>
	public void ClickLockSlot(int position, int fLock)
	{
		SelectedPosition = position;
		SendLock = fLock;
		RF2UI_Control.instance().facebook_json.SetJsonData(9007, true, OnResultLockSlot);
	}

	/// <summary>
	/// The lock value written to the slot, item and detail view is the one the server returns, not
	/// the one sent.
	/// </summary>
	void OnResultLockSlot(string wwwdata)
	{
		Result_9007 resultData = JsonReader.Deserialize<Result_9007>(wwwdata);
		
		if(resultData.ret == 1)
		{
			int fLock = resultData.data.f_lock;
			int basePos = aquaInfoData.data.aqua_list.FindIndex(x => x.position == SelectedPosition);

			aquaInfoData.data.aqua_list[basePos].f_lock = fLock;

			mAquariumItemList[SelectedPosition-1].SetLock(fLock);
			mAquaDetail.SetLock(fLock);
			SetAllSellButton();
		}
		else
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	#endregion

	#region Etc Functions
	/// <summary>
	/// Counts as open while either the slot list or the detail view is visible.
	/// </summary>
	public bool IsActive()
	{
		return goAquariumPanel.activeSelf || mAquaDetail.gameObject.activeSelf;
	}

	/// <summary>
	/// Lights both badges when any fish has finished with f_lock 0, or when a fish is still
	/// growing, its b1 window is open, and b_reward is below 1. It stops at the first match. A
	/// finished fish is never tested for the b1 window. With no data yet the badges are left as
	/// they are.
	/// </summary>
	public void CheckAquaRedDot()
	{
		if(aquaInfoData != null)
		{
			int count = aquaInfoData.data.aqua_list.Count;
			long utc = GotchaUI.UtcNowMilliseconds;
			
			for(int i = 0; i < count; i++)
			{
				if(utc >= aquaInfoData.data.aqua_list[i].end_time)
				{
					if(aquaInfoData.data.aqua_list[i].f_lock == 0)	// Auto Sell 일 때에는 빨간 점 표시 X
					{
						aquaBtnRedDot.SetActive(true);
						aquaBtnRedDotBattle.SetActive(true);
						return;
					}
				}
				else if(utc >= aquaInfoData.data.aqua_list[i].b1_start_time && 
				        utc < aquaInfoData.data.aqua_list[i].b1_end_time &&
				        aquaInfoData.data.aqua_list[i].b_reward < 1)
				{
					aquaBtnRedDot.SetActive(true);
					aquaBtnRedDotBattle.SetActive(true);
					return;
				}
			}
			
			aquaBtnRedDot.SetActive(false);
			aquaBtnRedDotBattle.SetActive(false);
			
		}
	}
	
	/// <summary>
	/// Returns true when the back key is consumed: always while a request is locked or the close
	/// resync runs. Otherwise the detail view closes first, then the slot list; false lets the
	/// caller handle the key.
	/// </summary>
	public bool CheckBackKey()
	{
		if(RF2UI_Control.instance().facebook_json.getNetworkLocks())
			return true;
		
		if(m_bIsSynckClose)
			return true;
		
		if(NGUITools.GetActive(mAquaDetail.gameObject))
		{
			BackFromDetail();
			return true;
		}
		else if(NGUITools.GetActive(goAquariumPanel))
		{
			if(m_bIsUserAqua)
			{
				m_bIsSynckClose = true;
				StartCoroutine(SendAquaSyncClose());
			}
			else
				CloseAquariumUI();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 0 means a free slot exists, 1 full but more slots can be bought, 2 full at aquaLimit.
	/// Example: aquaMax 6, aquaLimit 10 and 6 fish gives 1.
	/// </summary>
	public int EmptySlotState()
	{
		int maxSlotCount = aquaInfoData.data.aquaMax;
		int currenFishCount = aquaInfoData.data.aqua_list.Count;
		
		if(currenFishCount >= maxSlotCount)
		{
			if(maxSlotCount == aquaInfoData.data.aquaLimit)
				return 2;
			else
				return 1;
		}
		
		return 0;
	}
	
	public int GetCurrentSlotCount()
	{
		return aquaInfoData.data.aquaMax;
	}
	
	/// <summary>
	/// Fills popup 129 with the current slot count, the next count and the next slot's price:
	/// aquaMax 4 gives "4", "5" and GetOpenPrice(5).
	/// </summary>
	public string GetOpenSlotPoupMsg()
	{
		string result = PopupManager.Instance().GetPopupMessage(129);
		
		int currentCount = aquaInfoData.data.aquaMax;
		result = string.Format(result, currentCount.ToString(),(currentCount+1).ToString(), GetOpenPrice(currentCount + 1).ToString());
		
		return result;
	}
	#endregion

	#region TweenEvent

	public UIPlayTween BTN_arrow_Sprite;

	/// <summary>
	/// Moves the arrow's click area to x 26 when the arrow's z rotation is exactly 0, and to -26
	/// otherwise.
	/// </summary>
	public void TweenEnd_Arrow(GameObject go)
	{
		if(go.transform.localEulerAngles.z == 0f)
		{  
			BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(26f, 0f, 0f);
		}
		else
		{
			BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(-26f, 0f, 0f);		
		}
	}
	#endregion

	/// <summary>
	/// Written by ClickOpenSlot and read by OpenSlot after the 9006 reply.
	/// </summary>
	bool m_bIsOpenFromResult = false;

	public Transform trAquaBackBtn;

	#region 친구 어항 열기
	/// <summary>
	/// Popups are checked in a fixed order and the first one present wins; it is hidden and
	/// recorded in m_iAfterAction so CloseAquariumUI can restore it. The friend panel is detected
	/// by its main window being active. The 9009 request reads UserAquaUindex.
	/// </summary>
	public void OpenUserAquarium(string nickName, int userIndex)
	{
		m_bIsUserAqua = true;
		m_bIsSynckClose = false;
		UserAquaNickName = nickName;
		UserAquaUindex = userIndex;
		m_iAfterAction = 0;

		if(ChampionShipPopup.Instance != null)
		{
			ChampionShipPopup.Instance.gameObject.SetActive(false);
			m_iAfterAction = 1;
		}
		else if(RivalPopup.Instance != null)
		{
			m_iAfterAction = 2;
			RivalPopup.Instance.gameObject.SetActive(false);
		}
		else if(NGUITools.GetActive(Friend_Panel.Instance.mainWindow))
		{
			m_iAfterAction = 3;
			Friend_Panel.Instance.GoAquarium();
		}
		else if(TimeAttackPopup.Instance != null)
		{
			m_iAfterAction = 4;
			TimeAttackPopup.Instance.gameObject.SetActive(false);
		}

		labLocalize[0].text = UserAquaNickName;

		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.SetJsonData(9009, true, OnGetUserAquaInfo);
	}

	/// <summary>
	/// Same as OnGetAquaInfo without the battle-result or tutorial steps. It overwrites
	/// aquaInfoData with the friend's data, which is why closing reloads the player's own data
	/// before CloseAquariumUI.
	/// </summary>
	void OnGetUserAquaInfo(string wwwdata)
	{
		if(aquaInfoData != null)
		{
			aquaInfoData = null;
		}
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		if(aquaInfoData.ret == 0)
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			RF2UI_Control.instance().SetOffBackground();
			RF2UI_Control.instance().Root_grp[0].SetActive(false);
			if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			{
				BattleUI.Instance().OpenGotcha();
			}

			aquaCamera.enabled = true;
			
			goAquariumPanel.SetActive(true);
			goInfoBar.SetActive(true);
			goAquaBg.SetActive(true);
			
			labFishCount.text = aquaInfoData.data.aqua_list.Count.ToString() + " / " + aquaInfoData.data.aquaMax.ToString();
			
			InitItem();
			
			StartCoroutine(ChangeLayer());

			aquaMgr.gameObject.SetActive(true);
		}
		
		RF2UI_Control.instance().blockPanel.SetActive(false);
	}

	/// <summary>
	/// Same wait-then-send pattern as SendAquaSync, but the reply closes the screen.
	/// </summary>
	IEnumerator SendAquaSyncClose()
	{
		yield return null;
		RF2Facebook_Json sender = RF2UI_Control.instance().facebook_json;
		while(sender.getNetworkLocks() || !sender.bEnd4008)
		{
			yield return null;
		}
		
		sender.SetJsonData(9001, false, OnSynchAquaDataClose);
	}

	/// <summary>
	/// On ret 0 the error popup shows and the screen stays open. The flag is cleared either way so
	/// the back button works again.
	/// </summary>
	void OnSynchAquaDataClose(string wwwdata)
	{
		if(aquaInfoData != null)
		{
			aquaInfoData = null;
		}
		
		aquaInfoData = JsonReader.Deserialize<AquaInfoData>(wwwdata);
		if(aquaInfoData.ret == 0)
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(aquaInfoData.ret == 1)
		{
			CheckAquaRedDot();
			CloseAquariumUI();
		}

		m_bIsSynckClose = false;
	}
	#endregion

	#region All Sell
	/// <summary>
	/// The sell popup opens only when at least one coin or gem total is above 0.
	/// </summary>
	public void OnClickAllSell()
	{
		int checkPrice = CheckAllSellPrice();
		int checkPriceGem = CheckAllSellPriceGem();

		if(checkPrice > 0 || checkPriceGem > 0)
			RF2UI_Control.instance().popup_control.OpenSellAquaPopup(checkPrice, checkPriceGem);
	}

	public int CheckAllSellPrice()
	{
		int count = mAquariumItemList.Count;
		int result = 0;
		int sellCoin = 0;

		for(int i = 0; i < count; i++)
		{
			sellCoin = mAquariumItemList[i].GetSellPrice();
			result += sellCoin;
		}

		return result;
	}

	public int CheckAllSellPriceGem()
	{
		int count = mAquariumItemList.Count;
		int result = 0;
		int sellGem = 0;
		
		for(int i = 0; i < count; i++)
		{
			sellGem = mAquariumItemList[i].GetSellPriceGem();
			result += sellGem;
		}
		
		return result;
	}

	/// <summary>
	/// The block panel is lowered by both branches of OnResultSellAll.
	/// </summary>
	public void SellAllFish()
	{
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.SetJsonData(9015, true, OnResultSellAll);
	}

	/// <summary>
	/// The balances are replaced with the server totals. Each item receives the list of remaining
	/// positions, and the count label is rebuilt after every item has processed it.
	/// </summary>
	void OnResultSellAll(string wwwdata)
	{
		Result_9015 resultData = JsonReader.Deserialize<Result_9015>(wwwdata);

		if(resultData.ret == 1)
		{
			Player.Instance().Coins = resultData.data.SC;
			Player.Instance().Bucks = resultData.data.bucks;
			
			int count = mAquariumItemList.Count;
			for(int i = 0; i < count; ++i)
			{
				mAquariumItemList[i].SetSellAllFish(resultData.data.aqua_list);
			}
			
			RF2UI_Control.instance().blockPanel.SetActive(false);

			labFishCount.text = aquaInfoData.data.aqua_list.Count.ToString() + " / " + aquaInfoData.data.aquaMax.ToString();

			SetAllSellButton();
		}
		else
		{
			// 파싱이 잘못된 것
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			RF2UI_Control.instance().blockPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Drops the slot's data and fish if present. The grid item is reset to empty even when no data
	/// matched.
	/// </summary>
	public void RemoveFishByAllSell(int selPosition)
	{
		int basePos = aquaInfoData.data.aqua_list.FindIndex(x => x.position == selPosition);
		if(basePos >= 0)
		{
			int pos = aquaInfoData.data.aqua_list[basePos].position;
			aquaInfoData.data.aqua_list.RemoveAt(basePos);
			aquaMgr.RemoveAquaFish(pos);
		}

		mAquariumItemList[selPosition - 1].SetItemEmpty(selPosition);
	}

	/// <summary>
	/// Hidden in a friend's aquarium; otherwise shown only while some item has a nonzero coin or
	/// gem sell price.
	/// </summary>
	public void SetAllSellButton()
	{
		goAllSellBtn.SetActive(!m_bIsUserAqua && (CheckAllSellPrice() > 0 || CheckAllSellPriceGem() > 0));
	}
	#endregion
}
