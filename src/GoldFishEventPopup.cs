/*
 * Shows the gold-fish event window and lets the player claim rewards. OpenPopup clears the gauge
 * dots and reward icons. It then either downloads the body texture once, through a coroutine, or
 * shows the window at once if the texture is already cached. UpdateGetRewardInfo reads the fish
 * count, claimed count and thresholds from EventManager's GoldFishEvent and sets the gauge, the
 * icons and the claim-button mask from them. Claiming sets m_bWaitNet until the event calls
 * ReceiveRewardResult, and while it is set the window cannot be closed or claimed again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GoldFishEventPopup : MonoBehaviour 
{
	public Texture2D texBody;

	public UITexture Texture_body;

	public GameObject goLoading;

	public GameObject eventWindow;

	public UILabel labRemainTimeValue;
	public UILabel labCountValue;

	// 보상 받은 아이템 표시 ( idx - rewardInfo - getNum )
	public GameObject[] GetIcon;

	// 게이지 표시
	public GameObject[] GaugeDot;

	// 다음 단계가 없을때 보여주는.
	public GameObject buttonMask;

	int m_iMyGoldFishCount;

	/// <summary>
	/// Set in OnClickReceive and cleared in ReceiveRewardResult.
	/// </summary>
	bool m_bWaitNet = false;

	void Update ()
	{
		// Runs only while the window is visible; it refreshes the countdown each frame.
		if (eventWindow.activeSelf) {
			GoldFishEvent gfEvent = EventManager.instance ().mGoldFishEvent;
			labRemainTimeValue.text = GlobalData.Instance ().GetRemainTime (gfEvent.lEndtime);

			// Once the event has ended, the button is hidden and the claim mask is forced on every
			// frame.
			if (gfEvent.IsEndEvent ()) {
				// 끝났음을 보여주고
				EventManager.instance ().SetGoldFishEventBtn (false);
				// 버튼 막아버림.
				buttonMask.SetActive (true);
			}
		}
	}

	public void OpenPopup()
	{
		for (int i = 0; i < GaugeDot.Length; i++) {
			GaugeDot [i].SetActive (false);
		}
		for (int i = 0; i < GetIcon.Length; i++) {
			GetIcon[i].SetActive (false);
		}
		eventWindow.SetActive (false);
		goLoading.SetActive (false);
		gameObject.SetActive (true);

		// texBody stays cached after a successful download, so later opens skip the loading state.
		if (texBody == null) {
			goLoading.SetActive (true);
			StartCoroutine (GetEventTexture ());
		} else {
			ShowEventWidow ();
		}
	}

	public void ShowEventWidow()
	{
		Texture_body.mainTexture = texBody;

		labRemainTimeValue.text = GlobalData.Instance ().GetRemainTime (EventManager.instance ().mGoldFishEvent.lEndtime);

		UpdateGetRewardInfo ();

		goLoading.SetActive (false);
		eventWindow.SetActive (true);
	}

	public void UpdateGetRewardInfo()
	{
		GoldFishEvent gfEvent = EventManager.instance ().mGoldFishEvent;

		m_iMyGoldFishCount = gfEvent.GetMyGoldFishCount ();
		int getNum = gfEvent.GetMyRewardCount ();

		labCountValue.text = m_iMyGoldFishCount.ToString ();

		List<GoldFishRewardData> rewardInfo = gfEvent.GetGoldFishReward ();

		int rewardInfoCnt = rewardInfo.Count;

		// 게이지.
		for (int i = 0; i < rewardInfoCnt; i++) {
			if (m_iMyGoldFishCount >= rewardInfo [i].goldFish) {
				GaugeDot [i].SetActive (true);
			} else {
				break;
			}
		}

		// 아이템 상태.
		for (int i = 0; i < getNum; i++) {
			GetIcon [i].SetActive (true);
		}

		// The mask is off only when another reward exists and the count has reached its threshold.
		// With thresholds [10, 20, 30], getNum 1 and 25 fish, the mask is off. The getNum < count
		// test is checked first, so rewardInfo is not indexed when every reward is claimed.
		buttonMask.SetActive (!(getNum < rewardInfoCnt && !(m_iMyGoldFishCount < rewardInfo [getNum].goldFish)));
	}


	public bool CheckBackKey()
	{
		if (!m_bWaitNet) {
			// Ignored while loading or waiting for the server; it returns true in every case.
			if (!goLoading.activeSelf) {
				ClosePopup ();
			}
		}

		return true;
	}

	// X 버튼.
	public void OnClickClose()
	{
		if(m_bWaitNet)
			return;

		ClosePopup ();
	}
		
	public void ClosePopup()
	{
		goLoading.SetActive (false);
		eventWindow.SetActive (false);
		gameObject.SetActive (false);
	}


	IEnumerator GetEventTexture()
	{
		// Cleared first so that a failed download leaves null and takes the error branch.
		texBody = null;

		// body
		string bodyUrl = EventManager.instance ().mGoldFishEvent.event_body_img;

		// An empty URL skips the request and shows the error popup.
		if (!string.IsNullOrEmpty (bodyUrl)) {
			using (WWW www = new WWW (System.Uri.EscapeUriString (bodyUrl))) {
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					texBody = www.texture;
				}
			}
		}

		if( texBody == null )
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );

			goLoading.SetActive (false);
			gameObject.SetActive (false);
		}
		else
		{
			ShowEventWidow();
		}
	}



	// 보상받기 버튼.
	public void OnClickReceive()
	{
		if (m_bWaitNet)
			return;
		
		m_bWaitNet = true;
		EventManager.instance ().mGoldFishEvent.ReceiveReward ();
	}

	// num 0: 서버 비정상, 1: 정상 수령, 2: 종료된 이벤트, 3: 받을게 없는 상태
	public void ReceiveRewardResult( int num )
	{
		if (num == 1) {
			string strGot = RF2UI_Control.instance ().m_UI_SystemFont.GetGoldBarEvent (7);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( RF2UI_Popup_Control.PopupType.PB_OK, strGot, 0 );
			// Redraws from the counters the event callback has just written into EventInfo.
			UpdateGetRewardInfo ();
		} else if (num == 0) {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
		} else if( num == 2 ) {
			ClosePopup ();
			string text = RF2UI_Control.instance ().m_UI_SystemFont.GetLocalString (39);
			RF2UI_Control.instance ().popup_control.ShowGeneralPopup (RF2UI_Popup_Control.PopupType.PB_OK, text);
		} else if( num == 3 ) {
			string strGot = RF2UI_Control.instance ().m_UI_SystemFont.GetGoldBarEvent (8);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( RF2UI_Popup_Control.PopupType.PB_OK, strGot, 0 );
		}

		// Cleared for every result value, including ones no branch handles.
		m_bWaitNet = false;
	}
}
