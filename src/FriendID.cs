/*
 * Drives one row of the friend, recommendation or ranking lists. SetFriendData fills the labels
 * and picks which buttons show, based on the row data and friendType. OnEnable requests the
 * profile picture if the row was filled while inactive. Clicks arrive in OnBtn and OnClickBattle,
 * which put the target user on the Friend_Panel singleton and send a numbered request through
 * facebook_json. Each callback then updates the row or asks the panel to refresh. SetBattleBtn
 * turns the row's battle fields into one battle state, and a static texture cache is shared by
 * every row.
 */
using UnityEngine;
using System.Collections.Generic;
public class FriendID : MonoBehaviour
{

	[HideInInspector] public long friendID;
	public GameObject sendPresentBtn;		//선물보내기 버튼
	public GameObject sendAllPresentBtn;	//[공용]일괄로 모든 선물보내기 버튼
	public GameObject sendAllPresentDisable;//[공용]일괄로 모든 선물보내기 버튼
	public GameObject goPlusBtn;			//상세보기 버튼
	public GameObject goPlustBtnDot;		//상세보기 버튼
	public GameObject goInfoBtn;			//자신의 상세보기 정보
	public GameObject goFriendInfo;			//자신의 상세보기 정보
	public GameObject goFriendOption;		//자신의 상세보기 정보
	public GameObject addRequest;		//친구신청 버튼
	public GameObject addRequestWait;	//대기중 버튼, 친구신청후 이것으로 대체

	public UISprite present_State; //오픈된 칸의 배경인데 필요없으면 파괴
	public UILabel nickName;					//친구목록 칸에만 있는 닉네임
	public UILabel lv;							//친구목록 칸에만 있는 레벨
	public UILabel exp;							//친구목록 칸에만 있는 경험치
	public UILabel lastPacket;					//친구목록 칸에만 있는 마지막 접속 시간
	public UILabel rank;						//랭킹 리스트에만 있는 순번
	public ProfileImageLoader myProfile;	///친구의 프로필
	public Friend_Type friendType;			//추천친구, 게임친구 구분 버튼 활성화 비활성화 활용
	public static bool isAccept;
	/// <summary>
	/// Null until SetFriendData runs. OnEnable checks for that, but the click handlers and
	/// SetBattleBtn expect it to be set.
	/// </summary>
	Result_3002.Result_3002_Data friendData; //사용하려는 친구의 데이터

	/// <summary>
	/// Mutually exclusive button sets, of which SetBtnState shows exactly one. Game-friend rows use
	/// 0 and 1, and FacebookFriend rows use 2 (no request yet) and 3 (request sent).
	/// </summary>
	public GameObject[] btnState;
	/// <summary>
	/// Cleared by every SetFriendData and set once the picture is requested, so at most one load
	/// happens per assigned row.
	/// </summary>
	bool isLoadProfile;         //프로필을 로드했는지
	int	m_iDelFriendSoType = 0;	//(soType) 1; 페이스북, 2; 구글
	/// <summary>
	/// Cache key of the friend being deleted, kept for OnDeleteFriendReturn because the response
	/// arrives after OnBtn has returned.
	/// </summary>
	string m_strDelFrienSoID;
	// 닉네임인 필드가 없음으로 저장 한 번 하고
	string	mStrUserNickName;
	/// <summary>
	/// This and the nickname field above are copies of the row's identity, used by the equipment
	/// and aquarium buttons.
	/// </summary>
	int		m_iUserIndex = 0;

	/// <summary>
	/// Dispatches on the clicked object's name, and unknown names do nothing. Each request path
	/// writes the target onto Friend_Panel first, because request bodies such as Json_3008 copy
	/// ADDREQUEST_USERINDEX in their constructors.
	/// </summary>
	public void OnBtn(GameObject go)
	{
		switch (go.name)
		{
		case "SendPresentBtn"://선물보내기
			if (friendType == Friend_Type.GameFriend)
			{
				///// 하루에 한 번이라도 보냈으면 더 보낼 수 없음 - 게임친구
				if (friendData.sendtime == RF2Facebook_Json.nowDateToInt())
				{
					// A game friend gets one present per day: a sendtime equal to today's date
					// integer means one was already sent, so popup 65 is shown and nothing is
					// sent.
					RF2UI_Control.instance().facebook_json.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(65, RF2UI_Popup_Control.PopupType.PB_OK);
					return;
				}

				Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
				Friend_Panel.Instance.FIND_NICKNAME = friendData.username;
				RF2UI_Control.instance().facebook_json.SetJsonData(3003, true, OnSendPresentReturn);
				
			}
			else if (friendType == Friend_Type.FacebookFriend)
			{
				// A FacebookFriend row with a request already sent shows popup 76. Otherwise the
				// present button sends friend request 3008 instead of a present.
				if (friendData.requestFriend)
				{
					//친구신청을 보내놓은 경우 ---- 이경우는 없어야 해서 팝업을 띠운다
					RF2UI_Control.instance().facebook_json.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(76, RF2UI_Popup_Control.PopupType.PB_OK);
					return;
				}
				
				///게임친구가 안 이상 친구신청을 보내놓은 것이 아니라면
				Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
				Friend_Panel.Instance.FIND_NICKNAME = friendData.username;
				RF2UI_Control.instance().facebook_json.SetJsonData(3008, true, OnAddRequestReturn);
				
			}
			break;
		case "FriendDeleteBtn"://친구삭제
			if (friendType == Friend_Type.GameFriend)
			{
				Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
				// soType and the cache key are stored now because the callback runs later. soType
				// 1 gives "f_" plus fuserid, 2 gives "g_" plus so_userid, and any other value
				// leaves the key empty. Example: soType 2 with so_userid "123" gives "g_123".
				m_iDelFriendSoType = friendData.soType;
				m_strDelFrienSoID = string.Empty;
				if (friendData.soType == 1) m_strDelFrienSoID = "f_" + friendData.fuserid;
				else if (friendData.soType == 2) m_strDelFrienSoID = "g_" + friendData.so_userid;

				RF2UI_Control.instance().facebook_json.SetJsonData(3010, true, OnDeleteFriendReturn);
			}
			break;
		case "SendAddRequestBtn":
			Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
			Friend_Panel.Instance.FIND_NICKNAME = friendData.username;
			RF2UI_Control.instance().facebook_json.SetJsonData(3008, true, OnAddRequestReturn);
			break;
		case "WaitAddRequestBtn":
			RF2UI_Control.instance().facebook_json.mFriendEvent.mRF2UI_Control.popup_control.ShowGeneralPopup(76, RF2UI_Popup_Control.PopupType.PB_OK);
			break;
		case "AcceptAddRequest":
			// Accept and reject send the same request 3009 with the same callback. Only the static
			// isAccept flag differs, and both clear requestListPacket.
			isAccept = true;
			Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
			///페이스북 친구를 게임친구로 받아들임 - 새로고침 목록
			Friend_Panel.Instance.requestListPacket = null;
			RF2UI_Control.instance().facebook_json.SetJsonData(3009, true, OnAcceptRequestReturn);
			break;
		case "RejectAddRequest":
			isAccept = false;
			Friend_Panel.Instance.ADDREQUEST_USERINDEX = friendData.userIndex;
			Friend_Panel.Instance.requestListPacket = null;
			RF2UI_Control.instance().facebook_json.SetJsonData(3009, true, OnAcceptRequestReturn);
			break;

		case "227_PlusBtn":
			ShowFriendOption();
			break;
		case "227_Close_btn":
			ShowFriendInfo();
			break;
		}
	}

	/// <summary>
	/// Activates btnState[num] and deactivates every other entry, skipping nulls. A num outside the
	/// array leaves all entries inactive. Example: num 3 on a four-entry array shows only the last
	/// one.
	/// </summary>
	void SetBtnState(int num)
	{
		for (int i = 0; i < btnState.Length; ++i)
		{
			if (btnState[i] != null)
			{
				btnState[i].SetActive(num == i);
			}
		}
	}

	//3010번 프로토콜의 결과를 받는 콜백함수
	void OnDeleteFriendReturn(string wwwdata)
	{
		// Only ret 1 counts as success. For soType 1 or 2 the picture cached under the stored key
		// is dropped, then the panel is reopened to rebuild the list.
		Result_3010 jsonResult = JsonFx.Json.JsonReader.Deserialize<Result_3010>(wwwdata);
		if (jsonResult.ret == 1)
		{
			if (m_iDelFriendSoType == 1 || m_iDelFriendSoType == 2)
			{
				DeleteFriendPics(m_strDelFrienSoID);
			}

			///친구목록을 새로 고침
			Friend_Panel.Instance.OpenFriendPanel();
		}
	}

	//3003번 프로토콜의 결과를 받는 콜백함수
	void OnSendPresentReturn(string wwwdata)
	{
		Result_3003 jsonResult = JsonFx.Json.JsonReader.Deserialize<Result_3003>(wwwdata);
		// Both ret 1 and ret 2 count as success. Stamping sendtime with today means the next tap
		// hits the once-per-day check in OnBtn without a request, and state 0 switches the button
		// look.
		if (jsonResult.ret == 1
			|| jsonResult.ret == 2)
		{
			friendData.sendtime = RF2Facebook_Json.nowDateToInt();
			SetBtnState(0);
			
			//선물 보내기 카운트 -1
			Friend_Panel.Instance.ResetPresentPoint();
			
			//모두 선물보내기 가능한지 체크
			Friend_Panel.Instance.CheckSendAllPresent();			
		}
		
	}

	//3008번 프로토콜의 결과를 받는 콜백함수
	void OnAddRequestReturn(string wwwdata)
	{
		Result_JsonBase jsonResult = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);
		// Only RecommandFriend and FacebookFriend rows change. Setting requestFriend makes a
		// FacebookFriend row's next tap show popup 76 instead of sending again.
		if (jsonResult.ret == 1)//친구신청을 보냈다.
		{
			if (friendType == Friend_Type.RecommandFriend)
			{
				///추천친구->신청한 친구 상태 변경
				Friend_Panel.Instance.RequestDone(friendData.userIndex);

				friendData.requestFriend = true ;
				addRequest.SetActive(false);
				addRequestWait.SetActive(true);
			}
			else if (friendType == Friend_Type.FacebookFriend)
			{
				///페이스북 친구->신청한 친구 상태 변경
				SetBtnState(3);
				friendData.requestFriend = true;					
			}
		}
	}

	void OnAcceptRequestReturn(string wwwdata)
	{
		Result_3009 jsonResult = JsonFx.Json.JsonReader.Deserialize<Result_3009>(wwwdata);
		// On ret 1 the panel is flagged to rebuild its game-friend list and stores the returned
		// count. Request 3011 is then sent with no callback.
		if (jsonResult.ret == 1)
		{
			//게임친구 목록을 새로 고치도록 표시하고 게임친구 수를 저장한다
			Friend_Panel.Instance.bResetGameFriend = true;
			Friend_Panel.Instance.SetGameFriendCount(jsonResult.data.gamefriendCount);
			
			//친구 새로고침
			RF2UI_Control.instance().facebook_json.SetJsonData(3011, false, null);
		}
	}

	
	/// <summary>
	/// Rows can be filled while inactive, so the picture is requested here if SetFriendData skipped
	/// it. Game-friend rows also rerun SetBattleBtn, so an expired received battle is cleared on
	/// each enable.
	/// </summary>
	void OnEnable()
	{
		if (friendData != null)
		{
			if (!isLoadProfile)
			{
				isLoadProfile = true;
				myProfile.SetProfileWithUrl(friendData.so_userid, friendData.profileURL);
			}
		}


		if (friendData != null && friendType == Friend_Type.GameFriend)
		{
			SetBattleBtn();
		}

	}

	/// <summary>
	/// 비활성화될 때 코루틴을 모두 멈춤
	/// </summary>
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Writes only when a rank label is assigned.
	/// </summary>
	public void SetRank(int rank)
	{
		if (this.rank != null)
		{
			this.rank.text = rank.ToString();
		}
	}
	
	/// <summary>
	/// Resets the picture flag and coroutines, copies the row, and fills the common labels before
	/// branching on friendType. The Myinfo, GameFriend and FacebookFriend branches write the rank
	/// label without a check, so those rows need one; rank defaults to 0.
	/// </summary>
	public void SetFriendData(Result_3002.Result_3002_Data data, int rank = 0)
	{
		isLoadProfile = false;
		StopAllCoroutines();
		friendData = data;

		// 닉네임인 필드가 없음으로 저장 한 번 하고
		mStrUserNickName = friendData.username;
		m_iUserIndex = friendData.userIndex;

		nickName.text = mStrUserNickName;
		lv.text = "LV " + friendData.userLv;
		exp.text = "XP " + friendData.totalExp;

		if (lastPacket != null)
		{
			// A lastPacketTime of zero or less hides the label instead of formatting it through
			// FPTimeZone.GetDate.
			if (friendData.lastPacketTime > 0)
			{
				lastPacket.text = FPTimeZone.GetDate(friendData.lastPacketTime);
				lastPacket.gameObject.SetActive(true);
			}
			else
			{
				lastPacket.gameObject.SetActive(false);
			}
		}

		// Reset for every type; only the GameFriend branch recomputes it, through SetBattleBtn.
		battleKind = RivalBattleKind.NoBattle;


		switch (friendType)
		{
		case Friend_Type.RecommandFriend://
			bool reqedFriend = friendData.requestFriend;
			addRequest.SetActive(!reqedFriend);
			addRequestWait.SetActive(reqedFriend);
			break;
		case Friend_Type.Myinfo:
			this.rank.text = rank.ToString();
			break;
		case Friend_Type.GameFriend:
			goInfoBtn.SetActive(false);
			
			#region 자신은 이동버튼이 필요없으므로..
			// The player's own row, matched by UserIndexID, hides the plus and present buttons and
			// passes its data to the rival manager with true. OnClickBattle passes other rows with
			// false.
			if (friendData.userIndex == GlobalData.Instance().UserIndexID)
			{
				goPlusBtn.SetActive(false);
				sendPresentBtn.SetActive(false);
				RF2UI_Control.instance().rival_Manager.SetFriendBattleResultUserInfo(true,friendData);
			}
			else
			{
				goPlusBtn.SetActive(true);
				sendPresentBtn.SetActive(friendData.message == 1);
				
				//선물보내기0--버튼 조작.
				//이미 하루에 한 번이라도 보냈으면 버튼을 틀로 표시해줌(0임으로 색깔 있고 버튼 활성화, 1은 틀 표시 비활성화 상태)
				int btnStatus = (friendData.sendtime != RF2Facebook_Json.nowDateToInt()) ? 1 : 0; 
				SetBtnState(btnStatus);
			}
			#endregion
			
			SetBattleBtn();
			ShowFriendInfo();


			this.rank.text = rank.ToString();
			
			break;
		case Friend_Type.FacebookFriend://
			goPlusBtn.SetActive(false);
			goInfoBtn.SetActive(false);

			//게임 친구가 아닌 경우만 선물보내기 버튼 보여줌
			if (Friend_Panel.Instance.IsGameFriend(friendData.userIndex))
			{
				sendPresentBtn.SetActive(false);
			}
			else
			{
				sendPresentBtn.SetActive(true);
			}

			//페이스북 친구는 항목이 3개여서, States의 2(친구신청 전)의 약간 변형된 형태의 버튼 필요
			SetBtnState((friendData.requestFriend)?3:2);
			
			this.rank.text = rank.ToString();
			break;
		}


		//활성화 상태이면 프로필사진을 불러 옴
		if (friendData != null && NGUITools.GetActive(this.gameObject))
		{
			// Loads now only when the object is active. Otherwise OnEnable loads it later, which
			// is why isLoadProfile was cleared at the top.
			isLoadProfile = true;
			myProfile.SetProfileWithUrl(friendData.so_userid, friendData.profileURL);
		}
	}

	

	/// <summary>
	/// Shows either the enabled or the disabled send-all button. The enabled button's collider is
	/// switched back on at every call, whichever one is shown.
	/// </summary>
	public void SetSendAllBtn(bool possSend)
	{
		sendAllPresentBtn.SetActive(possSend);
		sendAllPresentDisable.SetActive(!possSend);
		sendAllPresentBtn.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Static, so every row shares one texture cache. Keys are "f_" or "g_" plus the social id, as
	/// built in OnBtn.
	/// </summary>
	static Dictionary<string, Texture2D> friendPics = new Dictionary<string, Texture2D>();
	public static void DeleteFriendPics(string fid)	// 친구가 삭제될 때 프로필 이미지도 메모리에서 내림
	{
		// The "f_-1" key is skipped, and fid must not be null because Equals is called on it.
		// UnloadUnusedAssets runs only when an entry was actually removed.
		if (fid.Equals("f_-1")) return;

		if (friendPics.ContainsKey(fid))
		{
			friendPics.Remove(fid);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Adding an existing key replaces its texture instead of throwing.
	/// </summary>
	public static void AddFriendPics(string fid, Texture2D tex)
	{
		if (friendPics.ContainsKey(fid)) friendPics[fid] = tex;
		else friendPics.Add(fid, tex);
	}

	/// <summary>
	/// Returns null on a miss.
	/// </summary>
	public static Texture2D GetFriendPics(string fid)
	{
		if (friendPics.ContainsKey(fid)) return friendPics[fid];
		return null;
	}

	public void OnClickEquipInfo()
	{		
		RF2UI_Control.instance().popup_control.ShowFriendEquip(mStrUserNickName, m_iUserIndex);
	}

	/// <summary>
	/// Stores the target on the Player singleton first, in the same fields Friend_Equip reads, then
	/// opens that user's aquarium.
	/// </summary>
	public void OnClickAquaBtn()
	{
		Player.Instance().EquipCheckNickName = mStrUserNickName;
		Player.Instance().EquipCheckUserIndex = m_iUserIndex;
		AquariumUI.Instance.OpenUserAquarium(Player.Instance().EquipCheckNickName, Player.Instance().EquipCheckUserIndex);
	}

	//친구 옵션 보기
	public void ShowFriendOption()
	{
		goFriendInfo.SetActive(false);
		goFriendOption.SetActive(true);
	}
	//친구 정보 보기
	public void ShowFriendInfo()
	{
		goFriendOption.SetActive(false);
		goFriendInfo.SetActive(true);
	}

	public GameObject goBattleBtnRoot;
	public GameObject[] goBattleBtn;
	public GameObject goBattleWin;
	public GameObject goBattleLose;
	public GameObject goBattleDraw;

	public RivalBattleKind battleKind;
	public long battleIndex;


	/// <summary>
	/// Hides every battle widget, derives battleKind, then shows the matching ones. Precedence is
	/// battleData, then myBIndex, then otherBIndex. Viewed battleData maps result 1 to win, 2 to
	/// draw and any other value to lose, and unviewed battleData means ViewResult. goBattleBtn
	/// needs at least five entries, with index 4 shared by all ended states.
	/// </summary>
	public void SetBattleBtn()
	{

		for (int i = 0; i < goBattleBtn.Length; ++i)
		{
			goBattleBtn[i].SetActive(false);
		}

		goBattleWin.SetActive(false);
		goBattleLose.SetActive(false);
		goBattleDraw.SetActive(false);


		if(friendData.battleData != null)
		{
			if(friendData.battleData.data.viewResult == 1) // 배틀 끝
			{
				if(friendData.battleData.data.result == 1)//내가 이김
				{
					battleKind = RivalBattleKind.EndBattle_WIN;
				}
				else if (friendData.battleData.data.result == 2)//내가 비김
				{
					battleKind = RivalBattleKind.EndBattle_Draw;
				}
				else  //내가 짐
				{
					battleKind = RivalBattleKind.EndBattle_Lose;
				}
			}		
			else // 결과 확인 전 배틀
			{
				battleKind = RivalBattleKind.ViewResult;
			}
		}
		else if (friendData.myBIndex > 0)
		{
			battleKind = RivalBattleKind.RequestBattle;
		}
		else if (friendData.otherBIndex > 0)
		{
			// A received battle past otherDelTime is cleared locally. Example: otherBIndex 7,
			// otherDelTime 1000 and now 1500 give NoBattle and show goBattleBtn[0]. An
			// otherDelTime of 0 never expires.
			if (friendData.otherDelTime > 0 && GotchaUI.UtcNowMilliseconds >= friendData.otherDelTime)
			{
				friendData.otherBIndex = 0;
				friendData.otherDelTime = 0;
				battleKind = RivalBattleKind.NoBattle;
			}
			else
			{
				battleKind = RivalBattleKind.ReceiveBattle;
			}
		}
		else
		{
			battleKind = RivalBattleKind.NoBattle;
		}

		if(battleKind == RivalBattleKind.NoBattle)
		{
			goBattleBtn[0].SetActive(true);
		}
		else if(battleKind == RivalBattleKind.RequestBattle)
		{
			goBattleBtn[1].SetActive(true);
		}
		else if(battleKind == RivalBattleKind.ReceiveBattle)
		{
			goBattleBtn[2].SetActive(true);
		}
		else if (battleKind == RivalBattleKind.ViewResult)
		{
			goBattleBtn[3].SetActive(true);
		}
		else if (battleKind == RivalBattleKind.EndBattle_WIN)
		{
			goBattleWin.SetActive(true);
			goBattleBtn[4].SetActive(true);
		}
		else if (battleKind == RivalBattleKind.EndBattle_Lose)
		{
			goBattleLose.SetActive(true);
			goBattleBtn[4].SetActive(true);
		}
		else if (battleKind == RivalBattleKind.EndBattle_Draw)
		{
			goBattleDraw.SetActive(true);
			goBattleBtn[4].SetActive(true);
		}

		goBattleBtnRoot.SetActive(true);

		// The dot on the plus button flags the received and unviewed-result states only.
		if (battleKind == RivalBattleKind.ReceiveBattle || battleKind == RivalBattleKind.ViewResult)
		{
			goPlustBtnDot.SetActive(true);
		}
		else
		{
			goPlustBtnDot.SetActive(false);
		}
	}

	/// <summary>
	/// The wait button does nothing. The start and receive buttons both call GoFriendBattle with
	/// this row's user index, and the result button sends withBIndex and fuserIndex along with this
	/// object.
	/// </summary>
	public void OnClickBattle(GameObject go)
	{
		RivalManager rmgr = RF2UI_Control.instance().rival_Manager;

		switch (go.name)
		{
			case "227_Battle_btn":
			rmgr.SetFriendBattleResultUserInfo(false, friendData);
			rmgr.GoFriendBattle(m_iUserIndex);
			break;
		case "227_Battle_Wait_btn":					
			break;
		case "227_Battle_Receive_btn":				
			rmgr.SetFriendBattleResultUserInfo(false, friendData);
			rmgr.GoFriendBattle(m_iUserIndex);
			break;
		case "227_Battle_ViewResult_btn":			
			rmgr.SetFriendBattleResultUserInfo(false, friendData);
			rmgr.SendViewFriendBattleResult(gameObject, friendData.withBIndex, friendData.fuserIndex);
			break;
		}

	}

    /// <summary>
    /// Marks the stored battle as viewed with winFlag, so SetBattleBtn picks an ended state;
    /// without battleData it only redraws. Example: winFlag 2 shows the draw widget.
    /// </summary>
    public void EndViewResult(int winFlag)
	{
		if (friendData.battleData != null)
		{
            friendData.battleData.data.viewResult = 1;
			friendData.battleData.data.result = winFlag;
		}
		SetBattleBtn();
	}
}
