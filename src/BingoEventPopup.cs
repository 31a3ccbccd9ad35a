/*
 * Drives the bingo event window: opening it, fetching its two event textures, showing a 25-cell
 * board of bingoItems per tab, and describing the focused cell's goal in the target panel.
 * OpenPopup either shows the window at once or starts GetEventTexture, which then calls
 * ShowEventWidow. Claims go through SendEndQuest to the event manager, and the reply arrives in
 * OnReceiveBingoReward; m_bWaitNet and goBlock lock input between the two. While the window is
 * visible, Update refreshes the remaining time until the event ends, then redraws the target once
 * with its claim button masked.
 */
using UnityEngine;
using System.Collections.Generic;

//-----------------------------------------------
// 빙고 이벤트 관련
//-----------------------------------------------
public class BingoEventPopup : MonoBehaviour {

	public UILabel labTitle;		// 타이틀
	public UILabel labRemainTimeValue;	// 남은시간
	public UILabel labToMail;

	public UILabel labNormalTap;	// 탭명칭(일반)
	public UILabel labSpecialTap;	// 탭명칭(스페셜)
	public UILabel labReceiveTxt;

	public GameObject goLoading;
	public GameObject eventWindow;

	public Texture2D texBody1;
	public Texture2D texBody2;
	public UITexture Texture_body1;
	public UITexture Texture_body2;
	public BingoEventItem[] bingoItems;

	public GameObject goComplete;
	public GameObject goTargetInfo;
	public GameObject goDoneBtnMask;
	public TargetItem[] targetItem;
	public TargetBingo targetitemBingo;

	public UILabel labMyTicketTxt;
	public UILabel[] labMyTickets;

	public RewardIconMgr iconMgr;	// 아이콘 매니져

	/// <summary>
	/// Current tab, 0 or 1 from OncClickTab, or -1 just before ShowEventWidow forces a rebuild;
	/// item data indices are offset by 25 per tab.
	/// </summary>
	int m_iTabIndex;
	/// <summary>
	/// Board slot whose goal the target panel shows; it indexes bingoItems and picks the quest
	/// number that SendEndQuest submits.
	/// </summary>
	int m_iFocusIndex;

	public GameObject goBlock;

	/// <summary>
	/// True from SendEndQuest until OnReceiveBingoReward; while set, closing the window and new
	/// claims are refused.
	/// </summary>
	bool m_bWaitNet = false;

	public BuyPopup mBuyPupup;

	public BingoHowToGrp howToGrp;

	public GearRewardInfo mGearReward;

	/// <summary>
	/// Set once SetTimer sees the event has ended, which stops further timer updates; OpenPopup
	/// clears it.
	/// </summary>
	bool m_bEndEvent = false;

	void Awake()
	{
		eventWindow.SetActive(false);
	}

	void Update()
	{
		if(eventWindow.activeSelf && !m_bEndEvent)
		{
			SetTimer();
		}
	}

	//--------------------------------------------
	// 이벤트 남은 시간
	//--------------------------------------------
	void SetTimer()
	{
		labRemainTimeValue.text = GlobalData.Instance().GetRemainTime(EventManager.instance().mBingoEvent.lEndtime, false);
        if(EventManager.instance().mBingoEvent.IsEndEvent())
        {
			m_bEndEvent = true;
			// Redraw the focused target once, because SetTarget masks the claim button whenever
			// m_bEndEvent is true.
			SetTarget(m_iFocusIndex);
        }
	}

	//--------------------------------------------
	// 언어 변경 적용
	//--------------------------------------------
	public void ChangeLang()
	{
		labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(0);
		labToMail.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(9);
		labNormalTap.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(2);
		labSpecialTap.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(3);
		labReceiveTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Receive_Txt");

		labMyTicketTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(14);

		mBuyPupup.labQuestion.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(8);
		mBuyPupup.labToMail.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(9);

		howToGrp.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(0);
		howToGrp.labInfo1.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(6);
		howToGrp.labInfo2.text = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(7);
	}

	//--------------------------------------------
	// BackKey 처리
	//--------------------------------------------
	public bool CheckBackKey()
	{
		// block 설정되면 패스
		if( RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf == true )
			return false;

		// Returning true tells the caller the key was consumed; the false above leaves it to the
		// general popup. While the block is up the key is swallowed with no action.
		if(goBlock.activeSelf)
		{
			return true;
		}

		// The buy popup is closed on its own, leaving the window open.
		if(mBuyPupup.root.activeSelf)
		{
			mBuyPupup.root.SetActive(false);
			return true;
		}

		// During a pending claim or texture download the key is still consumed, but nothing
		// closes.
		if(!m_bWaitNet && !goLoading.activeSelf)
		{
			ClosePopup();
		}

		return true;
	}

	//--------------------------------------------
	// 빙고 윈도우 닫기
	//--------------------------------------------
	public void ClosePopup()
	{
		// Closes one layer per call: the how-to panel first, then the gear reward info, and only
		// then the whole window. Nothing closes while the window is hidden, as during loading, or
		// while a reply is pending.
		if(!eventWindow.activeSelf || m_bWaitNet)
			return;

		if(howToGrp.root.activeSelf)
        {
			howToGrp.root.SetActive(false);
			return;
        }

		if(mGearReward.gameObject.activeSelf)
        {
			mGearReward.Close();
			return;
        }

		if(gameObject.activeSelf)
		{
			goLoading.SetActive(false);
			eventWindow.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	//--------------------------------------------
	// 빙고 윈도우 열기
	//--------------------------------------------
	public void OpenPopup()
	{
		// Every layer starts hidden so a reopen never shows a stale overlay; the window itself
		// only appears from ShowEventWidow.
		eventWindow.SetActive(false);
		goLoading.SetActive(false);
		gameObject.SetActive(true);
		goBlock.SetActive(false);
		howToGrp.root.SetActive(false);
		mGearReward.gameObject.SetActive(false);

		ChangeLang();

		// Re-arms the timer, which stops once a previous run saw the event end.
		m_bEndEvent = false;

		// Textures stay cached in the fields across openings; they are downloaded only when either
		// is missing, with the loading overlay shown meanwhile.
		if(texBody1 == null || texBody2 == null)
		{
			goLoading.SetActive(true);
			StartCoroutine(GetEventTexture());
		}
		else
		{
			ShowEventWidow();
		}
	}

	//--------------------------------------------
	// 이벤트 윈도우 노출
	//--------------------------------------------
	public void ShowEventWidow()
	{
		Texture_body1.mainTexture = texBody1;
		Texture_body2.mainTexture = texBody2;
		
		SetTimer();
		
		// -1 matches no tab, so ChangeTab(0) below is not skipped by its equality guard and the
		// board is rebuilt even if tab 0 was last shown.
		m_iTabIndex = -1;
		ChangeTab(0);

		SetMyTicket();

		// howTo 티켓 획득률
		BingoEvent bingo = EventManager.instance().mBingoEvent;
		// How-to row i shows which tickets have a nonzero ratio at index i.
		for(int i = 0; i < howToGrp.ticketInfo.Length; i++)
		{
			howToGrp.ticketInfo[i].SetTicket(bingo.GetTicektRatio(i));
		}

		goLoading.SetActive(false);

		eventWindow.SetActive(true);
	}

	//--------------------------------------------
	// 빙고 아이템 리셋
	//--------------------------------------------
	void ResetItemInfo()
	{
		// Items on tab t take data index 25*t + slot; e.g. slot 3 on tab 1 resets with index 28.
		int baseIndex = 25 * m_iTabIndex;
		for(int i = 0; i < bingoItems.Length; i++)
		{
			bingoItems[i].ResetItem(baseIndex + i);
		}
	}

	//--------------------------------------------
	// 퀘스트 정보
	//--------------------------------------------
	void SetItemQuestInfo()
	{
		for(int i = 0; i < bingoItems.Length; i++)
		{
			bingoItems[i].SetQuestInfo();
		}
	}

	//--------------------------------------------
	// 아이템 포커싱
	//--------------------------------------------
	void SetitemFocus(int index)
	{
		// The old slot loses focus before the new one gains it; index must lie within bingoItems.
		int oldIndex = m_iFocusIndex;

		bingoItems[oldIndex].SetFocus(false);

		m_iFocusIndex = index;

		bingoItems[m_iFocusIndex].SetFocus(true);
	}

	//--------------------------------------------
	// 보유중인 티켓 수량 설정
	//--------------------------------------------
	void SetMyTicket()
	{
		for(int i = 0; i < labMyTickets.Length; i++)
		{
			// Label i shows the count for ticket number i+1, so labels start at ticket 1.
			labMyTickets[i].text = EventManager.instance().mBingoEvent.GetBingoTicketCount(i + 1).ToString();
		}
	}

	//--------------------------------------------
	// 선택된 타겟 정보 설정
	//--------------------------------------------
	public void SetTarget(int num)
	{
		// Rebuilds the target panel from bingoItems[num]: completion mark, reward icon, claim
		// mask, then either ticket goals or bingo line progress.
		bool isDone = bingoItems[num].m_bIsDone;
		bool isReadyDone = bingoItems[num].m_bIsReadyDone;

		goComplete.SetActive(isDone);

		int ritemId = bingoItems[num].m_iRewardID;
		iconMgr.SetIcon(ritemId, bingoItems[num].m_iRewardCount);

		targetitemBingo.rewarID = ritemId;
		// The gear info button appears only for reward IDs 100 through 299; e.g. 150 shows it, 300
		// hides it.
		targetitemBingo.InfoBtn.SetActive(ritemId >= 100 && ritemId < 300);

		// The mask covers the claim button unless the item is ready to claim and the event has not
		// ended.
		goDoneBtnMask.SetActive(!(isReadyDone && !m_bEndEvent));

		if( bingoItems[num].m_iQuestType == 1) // 티켓 3종류
		{
			targetitemBingo.root.SetActive(false);

			int cnt = bingoItems[num].mGoalList.Count;
			int ticketNum = 0;
			int myTicketCnt = 0;
			int maxTicketCnt = 0;
			// Goal i fills target slot i and slots past the goal count are hidden. A red dot marks
			// a goal whose owned count has reached its target while the item is not done, e.g. 5
			// of 5.
			for(int i = 0; i < targetItem.Length; i++)
			{
				if(i < cnt)
				{
					ticketNum = bingoItems[num].mGoalList[i].TicketNum;
					myTicketCnt = bingoItems[num].mGoalList[i].TicketCount;
					maxTicketCnt = bingoItems[num].mGoalList[i].GoalTicketCount;

					targetItem[i].SetValue(ticketNum, myTicketCnt, maxTicketCnt, isDone);
					targetItem[i].redDot.SetActive(!isDone && myTicketCnt >= maxTicketCnt);
					targetItem[i].root.SetActive(true);
				}
				else
				{
					targetItem[i].root.SetActive(false);
				}
			}
		}
		else if(bingoItems[num].m_iQuestType == 2) // 빙고
		{
			for(int i = 0; i < targetItem.Length; i++)
			{
				targetItem[i].root.SetActive(false);
			}

			int cnt = bingoItems[num].mGoalList.Count;
			int myTicketCount = 0;
			string strTitle = string.Empty;
			// Progress counts goals holding at least one ticket, not the ticket sum; e.g. counts
			// 2, 0, 1 give (2 / 3).
			for(int i = 0 ; i < cnt; i++)
			{
				if(bingoItems[num].mGoalList[i].TicketCount > 0)
				{
					myTicketCount++;
				}
			}

			// Slot 24 completes both lines; other slots ending a row (4, 9, 14, 19) show the row
			// art, and slots 20 to 23 the column art.
			if(num == 24) // 가로 + 세로
			{
				targetitemBingo.goBoth.SetActive(true);
				targetitemBingo.goRow.SetActive(false);
				targetitemBingo.goColumn.SetActive(false);

				strTitle = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(13);
			}
			else if((num % 5) == 4) // 가로
			{
				targetitemBingo.goBoth.SetActive(false);
				targetitemBingo.goRow.SetActive(true);
				targetitemBingo.goColumn.SetActive(false);

				strTitle = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(11);
			}
			else if(num >= 20) // 세로
			{
				targetitemBingo.goBoth.SetActive(false);
				targetitemBingo.goRow.SetActive(false);
				targetitemBingo.goColumn.SetActive(true);

				strTitle = RF2UI_Control.instance().m_UI_SystemFont.GetBingo(12);
			}

			// A finished line shows only its title, without the progress count.
			if(isDone)
			{
				targetitemBingo.labCountValue.text = strTitle;
			}
			else
			{
				targetitemBingo.labCountValue.text = strTitle + " (" + myTicketCount.ToString() + " / " + cnt.ToString() + ")";
			}
			targetitemBingo.root.SetActive(true);
		}
	}

	//--------------------------------------------
	// 탭 버튼 클릭
	//--------------------------------------------
	public void ChangeTab(int tabIndex)
	{
		// 변화가 없으면 막는다
		if(m_iTabIndex == tabIndex)
			return;

		// Switching tab reloads every board item and moves focus back to slot 0.
		m_iTabIndex = tabIndex;

		// The second event texture is visible only on tab 1.
		Texture_body2.gameObject.SetActive(m_iTabIndex == 1);

		ResetItemInfo();
		SetitemFocus(0);
	}

	//--------------------------------------------
	// 빙고 아이템 클릭
	//--------------------------------------------
	public void OnClickItem(int index)
	{
		if( m_iFocusIndex ==  index)
			return;

		SetitemFocus(index);
	}

	//--------------------------------------------
	// 빙고 텍스쳐 다운로드
	//--------------------------------------------
	System.Collections.IEnumerator GetEventTexture()
	{
		// Cleared first so a failed download leaves the field null and the next OpenPopup tries
		// again.
		texBody1 = null;
		texBody2 = null;
		string img1Url = EventManager.instance().mBingoEvent.event_body_img;
		string img2Url = EventManager.instance().mBingoEvent.event_header_img;

		// Downloads run one after the other; a request error just leaves that texture null.
		using(WWW www = new WWW(System.Uri.EscapeUriString(img1Url)))
		{
			yield return www;
			if(string.IsNullOrEmpty(www.error))
			{
				texBody1 = www.texture;
			}
		}

		using(WWW www = new WWW(System.Uri.EscapeUriString(img2Url)))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				texBody2 = www.texture;
			}
		}

		// If either image failed, general popup 32 is shown and the whole popup hidden instead of
		// an incomplete window.
		if(texBody1 == null || texBody2 == null)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			goLoading.SetActive(false);
			gameObject.SetActive(false);
		}
		else
		{
			ShowEventWidow();
		}
	}

	//--------------------------------------------
	// 탭 버튼 눌렀을 때
	//--------------------------------------------
	public void OncClickTab(GameObject go)
	{
		// Dispatches on the clicked object's name, so the scene objects must keep these names; any
		// other name is ignored.
		switch(go.name)
		{
			case "4_Tab_Normal":
			ChangeTab(0);
			break;
			case "4_Tab_Special":
			ChangeTab(1);
			break;
		}
	}

	//--------------------------------------------
	// 닫기 버튼
	//--------------------------------------------
	public void OnClickClose()
	{
		if(!m_bWaitNet)
		{
			ClosePopup();
		}
	}

	//--------------------------------------------
	// help info 버튼
	//--------------------------------------------
	public void OnClickHelp()
	{
		ShowHowTo();
	}

	//--------------------------------------------
	// help ok 버튼
	//--------------------------------------------
	public void OnClickHelpOK()
	{
		// Through ClosePopup's layering this closes only the how-to panel while it is open.
		ClosePopup();
	}

	//--------------------------------------------
	// 구매 버튼 클릭
	//--------------------------------------------
	public void OnClickBuy()
	{
		// 티켓 퀘스트면 구매 팝업
		if(bingoItems[m_iFocusIndex].m_iQuestType == 1)
		{
			// Ticket quests ask for confirmation first; every other quest type sends the claim
			// right away.
			ShowBuyPopup(m_iFocusIndex);
		}
		else
		{
			SendEndQuest();
		}
	}

	//--------------------------------------------
	// 구매하기 팝업
	//--------------------------------------------
	public void ShowBuyPopup(int index)
	{
		// All ticket slots are hidden, then filled centered: one goal uses slot 2, two goals slots
		// 1 and 3, three goals slots 0, 2 and 4.
		for(int i = 0; i < mBuyPupup.ticketInfo.Length; i++)
		{
			mBuyPupup.ticketInfo[i].SetActive(false);
		}

		if(bingoItems[index].m_iQuestType == 1)
		{
			int cnt = bingoItems[index].mGoalList.Count;
			if(cnt == 1)
			{
				// Sprite names count from zero while TicketNum counts from one; e.g. ticket 3 uses
				// bingo_2.
				mBuyPupup.sprTicketIcon[2].spriteName = "bingo_" + (bingoItems[index].mGoalList[0].TicketNum - 1).ToString();
				mBuyPupup.labTicketCount[2].text = bingoItems[index].mGoalList[0].GoalTicketCount.ToString();
				mBuyPupup.ticketInfo[2].SetActive(true);
			}
			else if(cnt == 2)
			{
				int order = 0;
				for(int i = 0; i < 2; i++)
				{
					order = 1 + (i * 2);
					mBuyPupup.sprTicketIcon[order].spriteName = "bingo_" + (bingoItems[index].mGoalList[i].TicketNum - 1).ToString();
					mBuyPupup.labTicketCount[order].text = bingoItems[index].mGoalList[i].GoalTicketCount.ToString();
					mBuyPupup.ticketInfo[order].SetActive(true);
				}
			}
			else if(cnt == 3)
			{
				int order = 0;
				for(int i = 0; i < 3; i++)
				{
					order = (i * 2);
					mBuyPupup.sprTicketIcon[order].spriteName = "bingo_" + (bingoItems[index].mGoalList[i].TicketNum - 1).ToString();
					mBuyPupup.labTicketCount[order].text = bingoItems[index].mGoalList[i].GoalTicketCount.ToString();
					mBuyPupup.ticketInfo[order].SetActive(true);
				}
			}

			mBuyPupup.root.SetActive(true);
		}
	}

	public void OnClickBuyPopp(GameObject go)
	{
		// Negative closes the confirmation only; positive submits the claim, and SendEndQuest also
		// closes it.
		switch(go.name)
		{
			case "2_negative_btn":
				mBuyPupup.root.SetActive(false);
			break;

			case "2_positive_btn":
				SendEndQuest();
			break;
		}
	}

	//--------------------------------------------
	// 빙고 아이템 업데이트
	//--------------------------------------------
	public void UpdateBingoItems()
	{
		// Ticket counts and item quest states are refreshed before the target panel so it reads
		// the updated item.
		SetMyTicket();
		SetItemQuestInfo();
		SetTarget(m_iFocusIndex);
	}

	//--------------------------------------------
	// 퀘스트 완료
	//--------------------------------------------
	public void SendEndQuest()
	{
		// Ignored while a claim is pending; loading, block and m_bWaitNet stay on until
		// OnReceiveBingoReward clears them.
		if(m_bWaitNet || goBlock.activeSelf)
			return;
		
		goLoading.SetActive(true);
		goBlock.SetActive(true);

		m_bWaitNet = true;
		mBuyPupup.root.SetActive(false);
		// Sends the focused item's quest number; the result is expected back through
		// OnReceiveBingoReward.
		EventManager.instance().mBingoEvent.SendBingoReward(bingoItems[m_iFocusIndex].m_iQuestNumber);
	}

	//--------------------------------------------
	// 퀘스트 완료 결과
	//--------------------------------------------
	public void OnReceiveBingoReward(int num)
	{
		// 성공
		if(num == 1)
		{
			// Code 1 means success: show the message, then redraw tickets, items and target.
			string strMessage = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(7);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, strMessage, 0);
			UpdateBingoItems();

		}

		// 서버에러시
		else if(num == 0)
		{
			// Code 0 shows general popup 32 and leaves the board as it was.
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		// 빙고 완료
		else if(num == 2)
		{
			// The window closes before the message appears. The wait flag is cleared first,
			// because ClosePopup returns early while m_bWaitNet is still true.
			m_bWaitNet = false;
			ClosePopup();
			
			string strMessage = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, strMessage, 0);
		}
		// 모든 빙고 완료
		else if(num == 3)
		{
			// Code 3 only shows a message; the board is not refreshed here.
			string strMessage = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(8);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, strMessage, 0);
		}

		// For every code, including unknown ones, the lock and both overlays are released here.
		m_bWaitNet = false;

		goLoading.SetActive(false);
		goBlock.SetActive(false);
	}
	//--------------------------------------------
	// 보상 설명
	// howTo show
	//--------------------------------------------
	void ShowHowTo()
	{
		howToGrp.root.SetActive(true);
	}
	//--------------------------------------------
	// 기어 보상 정보 보기 버튼 클릭
	//--------------------------------------------
	public void OnClickGearReward()
	{
		ShowGearReward();
	}

	//--------------------------------------------
	// 기어 보상 팝업 보여준다
	//--------------------------------------------
	void ShowGearReward()
	{
		mGearReward.gameObject.SetActive(true);
		// Shows gear details for the reward last set by SetTarget, normally the focused item's
		// reward.
		mGearReward.SetReward(targetitemBingo.rewarID);
	}

	//--------------------------------------------
	// 기어 보상 팝업 닫기 버튼 클릭
	//--------------------------------------------
	public void OnClickCloseGear()
	{
		mGearReward.Close();
	}


} // BingoEventPopup
