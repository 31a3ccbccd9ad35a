/*
 * Runs the game's timed events for the lobby and battle UI. For the gold bar, marble and roulette
 * events it sends numbered requests through the facebook_json sender, deserializes each JSON reply
 * with JsonFx into a cached result object, and shows or hides that event's button groups. Popups
 * read their figures back through the getters, most of which dereference the cached reply without
 * a null check, so a check must have stored a reply first. The gold fish and bingo events are
 * handed to helper objects built in Awake. One shared flag, m_bIsCheckAfterPopup, decides whether
 * a reply opens a popup and releases the input block taken before the request.
 */
using UnityEngine;
using JsonFx.Json;

public class EventManager : MonoBehaviour {

	/// <summary>
	/// Lazily cached singleton: the first call searches the scene, and the result stays null until
	/// an EventManager exists there.
	/// </summary>
	private static EventManager inst = null;
	
	public static EventManager instance()
	{
		if(inst == null)
		{
			inst = FindObjectOfType(typeof(EventManager)) as EventManager;
		}
		
		return inst;
	}

	public GoldFishEventPopup	GoldFishPopup;
	/// <summary>
	/// Each event has one group in the normal UI and one in the battle UI, and this class toggles
	/// the two together throughout.
	/// </summary>
	public GameObject GoldFishEventGrp;
	public GameObject GoldFishEventGrpBattle;

	public GoldFishEvent		mGoldFishEvent;

	public GameObject	EventGrp;
	public GameObject	EventGrpBattle;
	public UISprite sprGoldBarBtn;
	public UISprite sprGoldBarBtnBattle;
	public GoldBarEventPopup GoldBarPopup;
	/// <summary>
	/// Shared by the gold bar, marble and roulette checks; each reply callback sets it again from
	/// its own call's isOpenPopup before using it.
	/// </summary>
	private bool m_bIsCheckAfterPopup;

	// 골드바 이벤트 정보 저장 객체
	private Result_3015 EventInfo;
	// 이벤트 상태
	private bool isExistEvent;
	
	//강화이벤트
	public GameObject MarbleEventGrp;
	public GameObject MarbleEventGrpBattle;
	public MarbleEventPopup MarblePopup;
	/// <summary>
	/// Last marble reply; every marble getter reads its data field directly.
	/// </summary>
	private Result_3018 MarbleEventInfo;
	private bool isExistMarbleEvent;
	
	//룰렛이벤트
	public GameObject RouletteEventGrp;
	public GameObject RouletteEventGrpBattle;
	public RouletteEevnetPopup RoulettePopup;
	private Result_3020 RouletteEventInfo;
	private bool isExistRouletteEvent;
	/// <summary>
	/// Point held between SendRouletteResult and GetRouletteResultPacket.
	/// </summary>
	private int m_iRouletteRsult;
	
	// 빙고 이벤트
	public GameObject BingoEventGrp;
	public GameObject BingoEventGrpBattle;
	public BingoEventPopup BingoPopup;
	private int m_iBingoRewardQuestNum;
	public BingoEvent mBingoEvent;
	
	/// <summary>
	/// The helpers are built here so other components can use them from Start on; the gold bar,
	/// marble, roulette and bingo groups start hidden until a check reports a running event.
	/// </summary>
	private void Awake() {
		mGoldFishEvent = new GoldFishEvent();
		mGoldFishEvent.Init();

		mBingoEvent = new BingoEvent();
		mBingoEvent.Init();

		isExistEvent = false;
		EventGrp.SetActive(false);
		EventGrpBattle.SetActive(false);

		MarbleEventGrp.SetActive(false);
		MarbleEventGrpBattle.SetActive(false);
		RouletteEventGrp.SetActive(false);
		RouletteEventGrpBattle.SetActive(false);

		BingoEventGrp.SetActive(false);
		BingoEventGrpBattle.SetActive(false);
	}

	//=========================================
	// 골든 이벤트
	//=========================================

	public string getTitleTextureUrl() {
		// Valid only after a gold bar check has stored a reply; before that EventInfo is null.
		return EventInfo.data.event_header_img;
	}
	
	public string getBodyTextureUrl() {
		return EventInfo.data.event_body_img;
	}

	// The gold bar event check (3015): a running event shows its buttons and, if asked, its popup.
	public void CheckGoldBarEvent(bool isOpenPopup) {
		isExistEvent = false;
		m_bIsCheckAfterPopup = isOpenPopup;
		if (m_bIsCheckAfterPopup) {
			// The input block is taken only when a popup is wanted, because only the popup path
			// releases it in the reply.
			RF2UI_Control.instance().BlockCollider(true);
		}
		RF2UI_Control.instance().facebook_json.SetJsonData(3015, false, delegate(string wwwdata) {
			// Set again because another check may have overwritten the shared flag while this
			// request was in flight.
			m_bIsCheckAfterPopup = isOpenPopup;
			OnReceiveCheckGoldBarEvent(wwwdata);
		});
	}

	/// <summary>
	/// Result 1 keeps the event info, shows the buttons and, if asked, opens the popup; any other
	/// result hides them and, if asked, shows the error (0) or event-ended message.
	/// </summary>
	private void OnReceiveCheckGoldBarEvent(string wwwdata) {
		EventInfo = JsonReader.Deserialize<Result_3015>(wwwdata);
		// Only ret 1 counts as a running event; ret 0 and every other value hide both groups.
		isExistEvent = EventInfo.ret == 1;
		EventGrp.SetActive(isExistEvent);
		EventGrpBattle.SetActive(isExistEvent);
		if (m_bIsCheckAfterPopup == true) {
			if (isExistEvent) {
				GoldBarPopup.OpenPopup();
			}
			else if (EventInfo.ret == 0) {
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			}
			else {
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9), 0);
			}
			// Releases the block taken in CheckGoldBarEvent on the popup path only.
			RF2UI_Control.instance().BlockCollider(false);
		}
	}

	public void ClickGoldBarEvent() {
		CheckGoldBarEvent(true);
	}

	public int GetMyEventGoldBar() {
		return EventInfo.data.myECoin;
	}
	
	public int GetGoldBarEventType() {
		// Returns 0 before any successful check or after ret 2 marked the event gone, so 0 means
		// no event to callers.
		if (isExistEvent == false || EventInfo == null) {
			return 0;
		}
		return EventInfo.data.event_type;
	}

	// 골드바 이벤트 보상 가져갔음을 보고
	public void SeendGetGoldBar() {
		
		// On ret 1 the reply copies the new balance and claimed total into the cache; any other
		// ret hides both groups while leaving isExistEvent as it was.
		RF2UI_Control.instance().facebook_json.SetJsonData(3016, false, OnResultGetGoldBar);
	}
	
	private void OnResultGetGoldBar(string wwwdata) {
		Result_3016 pData = JsonReader.Deserialize<Result_3016>(wwwdata);
		if (pData.ret == 1) {
			if (EventInfo != null) {
				EventInfo.data.myECoin = pData.data.myECoin;
				EventInfo.data.getEventCoinReward = pData.data.getEventCoinReward;
			}
		}
		else {
			EventGrp.SetActive(false);
			EventGrpBattle.SetActive(false);
		}
	}
	
	// 보상 받기
	public void ReveiveReward() {
		// Whatever the outcome, the raw ret is handed to the popup's ReceiveRewardResult, which is
		// what clears its wait flag.
		RF2UI_Control.instance().facebook_json.SetJsonData(3017, true, OnResultRecevieReward);
	}
	
	private void OnResultRecevieReward(string wwwdata) {
		Result_3017 pData = JsonReader.Deserialize<Result_3017>(wwwdata);
		if (pData.ret == 1) {
			if (EventInfo != null) {
				EventInfo.data.myECoin = pData.data.myECoin;
				EventInfo.data.getEventCoinReward = pData.data.getEventCoinReward;
			}
		}
		else if (pData.ret == 2) {
			// ret 2 marks the event gone, so GetGoldBarEventType then returns 0 and IsEndEvent
			// reports true.
			isExistEvent = false;
			EventGrp.SetActive(false);
			EventGrpBattle.SetActive(false);
		}
		
		GoldBarPopup.ReceiveRewardResult(pData.ret);
	}
	
	// 골드바 이벤트 보상 수령 횟수.
	public int GetReceiveRewardCount() {
		// Counts the leading tiers whose eventCoin threshold is covered by getEventCoinReward,
		// stopping at the first tier not reached. Example: thresholds 10, 30, 60 with 35 claimed
		// give 2; with 0 claimed give 0; an empty list gives 0. A lower threshold after the first
		// miss is never counted.
		int reward_list_count = EventInfo.data.event_reward_list.Count;
		int count = 0;
		for (int i=0; i<reward_list_count; ++i) {
			if (EventInfo.data.getEventCoinReward >= EventInfo.data.event_reward_list[i].eventCoin ) {
				count = i + 1;
			}
			else {
				break;
			}
		}
		return count;
	}
	
	// 현재 진행 상황중 다음 보상을 받기 위해 필요한 골드바 량을 리턴.
	public int GetNeedGoldBarCount(int index) {
		int list_count = EventInfo.data.event_reward_list.Count;
		// An index at or past the end means every tier is taken. Example: 3 tiers and index 3
		// return 0, which the popup reads as nothing left to claim.
		if (index >= list_count) {
			// 다 받은 상태
			return 0;
		}
		return EventInfo.data.event_reward_list[index].eventCoin;
	}
	
	// 총 보상의 개수.
	public int GetTotalRewardCount() {
		return EventInfo.data.event_reward_list.Count;
	}
	
	// backkey 추가
	public bool CheckBackKey(){
		
		// Passes the back key to the first active popup in this fixed order and returns that
		// popup's answer; false means none of the five is active.
		if(GoldFishPopup.gameObject.activeSelf){
			return GoldFishPopup.CheckBackKey();
		}
		if(GoldBarPopup.gameObject.activeSelf){
			return GoldBarPopup.CheckBackKey();
		}
		if(MarblePopup.gameObject.activeSelf){
			return MarblePopup.CheckBackKey();
		}
		if(RoulettePopup.gameObject.activeSelf){
			return RoulettePopup.CheckBackKey();
		}
		if(BingoPopup.gameObject.activeSelf){
			return BingoPopup.CheckBackKey();
		}
		return false;
	}
	
	public long GetEndTime() {
		return EventInfo.data.endTime;
	}

	// 이벤트 종료 완료 체크. ecoin이벤트. EventInfo.. 
	private bool IsEventTime()
	{
		// The window is inclusive at both ends and compared in UTC milliseconds. Example: with
		// endTime 5000, now 5000 is still event time and 5001 is not.
		if (isExistEvent == true && EventInfo != null && EventInfo.data != null) {
			long nowTime = GotchaUI.UtcNowMilliseconds;
			if (nowTime >= EventInfo.data.startTime && nowTime <= EventInfo.data.endTime) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hides both gold bar groups whenever the event is out of time, also when no event was ever
	/// found; the gold bar popup calls this each frame while its window is open.
	/// </summary>
	public bool IsEndEvent() {
		bool result = IsEventTime();
		if (result == false) {
			EventGrp.SetActive(false);
			EventGrpBattle.SetActive(false);
			return true;
		}
		return false;
	}

	//강화이벤트
	public void CheckMarbleEvent(bool isOpenPopup) {
		isExistMarbleEvent = false;
		m_bIsCheckAfterPopup = isOpenPopup;
		if (m_bIsCheckAfterPopup) {
			RF2UI_Control.instance().BlockCollider(true);
		}
		RF2UI_Control.instance().facebook_json.SetJsonData(3018, false, delegate(string wwwdata) {
			m_bIsCheckAfterPopup = isOpenPopup;
			OnReceiveCheckMarbleEvent(wwwdata);
		});
	}
	
	private void OnReceiveCheckMarbleEvent(string wwwdata) {
		// The previous reply is replaced outright. A ret other than 0, 1 or 2 leaves the groups
		// unchanged and isExistMarbleEvent false, as CheckMarbleEvent left it.
		if (MarbleEventInfo != null) {
			MarbleEventInfo = null;
		}
		MarbleEventInfo = JsonReader.Deserialize<Result_3018>(wwwdata);
		if (MarbleEventInfo.ret == 1) {
			isExistMarbleEvent = true;
			MarbleEventGrp.SetActive(true);
			MarbleEventGrpBattle.SetActive(true);
			if (m_bIsCheckAfterPopup == true) {
				MarblePopup.OpenPopup();
			}
		}
		else if (MarbleEventInfo.ret == 0){
			isExistMarbleEvent = false;
			MarbleEventGrp.SetActive(false);
			MarbleEventGrpBattle.SetActive(false);
			if (m_bIsCheckAfterPopup == true) {
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			}
		}
		else if (MarbleEventInfo.ret == 2) {
			isExistMarbleEvent = false;
			MarbleEventGrp.SetActive(false);
			MarbleEventGrpBattle.SetActive(false);
			if (m_bIsCheckAfterPopup == true) {
				string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
			}
		}
		// A popup check only releases the input block, while a background check goes on to the
		// roulette check, so CheckMarbleEvent(false) refreshes both events in turn.
		if (m_bIsCheckAfterPopup == true) {
			RF2UI_Control.instance().BlockCollider(false);
		}
		else {
			CheckRouletteEvent(false);
		}
	}
	
	public void ClickMarbleEvent() {
		isExistMarbleEvent = false;
		// CheckMarbleEvent(true) takes the block again; the reply releases it once.
		RF2UI_Control.instance().BlockCollider(true);
		CheckMarbleEvent(true);
	}
	
	public string getMableBodyTextureUrl() {
		return MarbleEventInfo.data.event_body_img;
	}
	
	public int GetMyMarblePosition() {
		return MarbleEventInfo.data.myStep;
	}
	
	public int GetMarbleDiceCount() {
		return MarbleEventInfo.data.myDice;
	}
	
	public int GetMarbleGetCount() {
		return MarbleEventInfo.data.dayGetDice;
	}
	
	public int GetMarbleLimitGetCount() {
		return MarbleEventInfo.data.maxDayDice;
	}
	
	public long GetEndMarbleTime() {
		return MarbleEventInfo.data.endTime;
	}

	public long GetMarbleResetTime() {
		return MarbleEventInfo.data.resetTime;
	}

	public void SendRollDice() {
		RF2UI_Control.instance().facebook_json.SetJsonData(3019, true, OnResultRecevieRoll);
	}
	
	/// <summary>
	/// The cached step, finish count and dice count change only on ret 1. The popup gets the ret in
	/// every case, with 0 as the rolled step when the roll failed.
	/// </summary>
	private void OnResultRecevieRoll(string wwwdata) {
		Result_3019 pData = JsonReader.Deserialize<Result_3019>(wwwdata);
		int iRollResult = 0;
		if (pData.ret == 1) {
			MarbleEventInfo.data.myStep = pData.data.myStep;
			MarbleEventInfo.data.finishCount = pData.data.myFinish;
			MarbleEventInfo.data.myDice = pData.data.myDiceCount;
			iRollResult = pData.data.step;
		}
		else if (pData.ret == 2) {
			isExistMarbleEvent = false;
			MarbleEventGrp.SetActive(false);
			MarbleEventGrpBattle.SetActive(false);
		}
		MarblePopup.OnReceiveRollDice(iRollResult, pData.ret);
	}

	private bool IsMarbleEventTime()
	{
		// Same inclusive UTC millisecond window as the gold bar check, read from the marble reply.
		if (isExistMarbleEvent == true && MarbleEventInfo != null && MarbleEventInfo.data != null) {
			long nowTime = GotchaUI.UtcNowMilliseconds;
			if (nowTime >= MarbleEventInfo.data.startTime && nowTime <= MarbleEventInfo.data.endTime) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hides both marble groups when the marble event is out of time or was never found.
	/// </summary>
	public bool IsEndMarbleEvent() {
		bool result = IsMarbleEventTime();
		if (result == false) {
			MarbleEventGrp.SetActive(false);
			MarbleEventGrpBattle.SetActive(false);
			return true;
		}
		return false;
	}

	public int GetMarbleFinishCount() {
		return MarbleEventInfo.data.finishCount;
	}

	public System.Collections.Generic.List<MarbleFinishReward> getMarbleFinishReward() {
		return MarbleEventInfo.data.finish_reward_list;
	}

	//룰렛이벤트
	public void CheckRouletteEvent(bool isOpenPopup) {
		isExistRouletteEvent = false;
		m_bIsCheckAfterPopup = isOpenPopup;
		if (m_bIsCheckAfterPopup) {
			RF2UI_Control.instance().BlockCollider(true);
		}
		RF2UI_Control.instance().facebook_json.SetJsonData(3020, false, delegate(string wwwdata) {
			m_bIsCheckAfterPopup = isOpenPopup;
			OnReceiveCheckRouletteEvent(wwwdata);
		});
	}
	
	private void OnReceiveCheckRouletteEvent(string wwwdata) {
		// Mirrors the marble reply handling for ret 0, 1 and 2; any other ret leaves the groups
		// unchanged.
		if (RouletteEventInfo != null) {
			RouletteEventInfo = null;
		}
		RouletteEventInfo = JsonReader.Deserialize<Result_3020>(wwwdata);
		if (RouletteEventInfo.ret == 1) {
			isExistRouletteEvent = true;
			RouletteEventGrp.SetActive(true);
			RouletteEventGrpBattle.SetActive(true);
			if (m_bIsCheckAfterPopup == true) {
				RoulettePopup.OpenPopup();
			}
		}
		else if (RouletteEventInfo.ret == 0){
			isExistRouletteEvent = false;
			RouletteEventGrp.SetActive(false);
			RouletteEventGrpBattle.SetActive(false);
			if (m_bIsCheckAfterPopup == true) {
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			}
		}
		else if (RouletteEventInfo.ret == 2) {
			isExistRouletteEvent = false;
			RouletteEventGrp.SetActive(false);
			RouletteEventGrpBattle.SetActive(false);
			if (m_bIsCheckAfterPopup == true) {
				string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
			}
		}
		// Unlike the marble reply, a background roulette check ends the chain here.
		if (m_bIsCheckAfterPopup == true) {
			RF2UI_Control.instance().BlockCollider(false);
		}
	}
	
	public void ClickRouletteEvent() {
		isExistRouletteEvent = false;
		// CheckRouletteEvent(true) takes the block again; the reply releases it once.
		RF2UI_Control.instance().BlockCollider(true);
		CheckRouletteEvent(true);
	}
	
	public string getRouletteBodyTextureUrl() {
		return RouletteEventInfo.data.event_body_img;
	}
	
	public int GetRouletteTryCount() {
		return RouletteEventInfo.data.finishCount;
	}
	
	public int GetRouletteRemainCount() {
		return RouletteEventInfo.data.myCount;
	}
	
	public int GetRouletteDayCount() {
		return RouletteEventInfo.data.dayGetCount;
	}
	
	public int GetRouletteLimitGetCount() {
		return RouletteEventInfo.data.maxDayRoulette;
	}
	
	public System.Collections.Generic.List<MarbleFinishReward> gerRouletteFinishReward() {
		return RouletteEventInfo.data.finish_reward_list;
	}
	
	public long GetEndRouletteTime() {
		return RouletteEventInfo.data.endTime;
	}

	public long GetRouletteResetTime() {
		return RouletteEventInfo.data.resetTime;
	}
	
	/// <summary>
	/// Same inclusive window check, read from the roulette reply.
	/// </summary>
	private bool IsRouletteEventTime()
	{
		if (isExistRouletteEvent == true && RouletteEventInfo != null && RouletteEventInfo.data != null) {
			long nowTime = GotchaUI.UtcNowMilliseconds;
			if (nowTime >= RouletteEventInfo.data.startTime && nowTime <= RouletteEventInfo.data.endTime) {
				return true;
			}
		}
		return false;
	}
	
	public bool IsEndRouletteEvent() {
		bool result = IsRouletteEventTime();
		if (result == false) {
			RouletteEventGrp.SetActive(false);
			RouletteEventGrpBattle.SetActive(false);
			return true;
		}
		return false;
	}
	
	public void SendRollRoulette() {
		RF2UI_Control.instance().facebook_json.SetJsonData(3021, true, OnResultRecevieRollRoulette);
	}
	
	/// <summary>
	/// The roll reply carries only the landed point; the try and remaining counts change later,
	/// when the result is reported through SendRouletteResult.
	/// </summary>
	private void OnResultRecevieRollRoulette(string wwwdata) {
		Result_3021 pData = JsonReader.Deserialize<Result_3021>(wwwdata);
		int iRollResult = 0;
		if (pData.ret == 1) {
			iRollResult = pData.data.point;
		}
		else if (pData.ret == 2) {
			isExistRouletteEvent = false;
			RouletteEventGrp.SetActive(false);
			RouletteEventGrpBattle.SetActive(false);
		}
		RoulettePopup.OnReceiveRollRoulette(iRollResult, pData.ret);
	}
	
	public void SendRouletteResult(int point) {
		// Stored first so GetRouletteResultPacket, which copies it into a Json_3022, returns this
		// point.
		m_iRouletteRsult = point;
		RF2UI_Control.instance().facebook_json.SetJsonData(3022, true, OnResultReceveRouletteResult);
	}
	
	private void OnResultReceveRouletteResult(string wwwdata) {
		Result_3022 pData = JsonReader.Deserialize<Result_3022>(wwwdata);
		int iGetPoint = 0;
		if (pData.ret == 1) {
			// Only ret 1 updates the try and remaining counts; the popup gets the point from the
			// reply, or 0 when it failed.
			RouletteEventInfo.data.finishCount = pData.data.myFinish;
			RouletteEventInfo.data.myCount = pData.data.myCount;
			iGetPoint = pData.data.point;
		}
		else if (pData.ret == 2) {
			isExistRouletteEvent = false;
			RouletteEventGrp.SetActive(false);
			RouletteEventGrpBattle.SetActive(false);
		}
		
		RoulettePopup.OnReceiveRouletteResult(iGetPoint, pData.ret);
	}
	
	public Json_3022 GetRouletteResultPacket() {
		Json_3022 pack = new Json_3022();
		pack.point = m_iRouletteRsult;
		return pack;
	}
	
	public void ResetFishing()
	{
		// The gold fish and bingo windows are checked again before the bingo helper resets its
		// fishing state.
		CheckEventTime();
		mBingoEvent.ResetFishing();
	}

	public void CheckEventTime() {
		// Each button group follows its helper's IsEventTime result.
		bool bIsGoldFish = mGoldFishEvent.IsEventTime();
		SetGoldFishEventBtn(bIsGoldFish);

		bool bIsBingo = mBingoEvent.IsEventTime();
		SetBingoEventBtn(bIsBingo);
	}

	public void CheckAllEvent() {
		// Background checks without popups for gold fish, gold bar and bingo, followed by a
		// message count refresh; the marble and roulette checks are not started here.
		mGoldFishEvent.CheckEvent(false);
		CheckGoldBarEvent(false);
		mBingoEvent.CheckEvent(false);
		RF2UI_Control.instance().facebook_json.CheckMessageCount();
	}

	public void ClickGoldFishEvent() {
		mGoldFishEvent.CheckEvent(true);
	}
	public void SetGoldFishEventBtn(bool bShow) {
		GoldFishEventGrp.SetActive(bShow);
		GoldFishEventGrpBattle.SetActive(bShow);
	}
	public void OpenGoldFishEventPopup() {
		GoldFishPopup.OpenPopup();
	}

	//빙고이벤트
	public void ClickBingoEvent() {
		mBingoEvent.CheckEvent(true);
	}
	
	public void SetBingoEventBtn(bool bShow) {
		BingoEventGrp.SetActive(bShow);
		BingoEventGrpBattle.SetActive(bShow);
	}

	public void OpenBingoEventPopup()
	{
		BingoPopup.OpenPopup();
	}
}
