/*
 * Gold bar event popup. Opening it refreshes the localized labels, downloads the title and body
 * images through WWW unless both are already held, then fills the window from EventManager's
 * cached reward data. While the window is open, Update refreshes the remaining time each frame and
 * masks the receive button once the event is over. Claiming sets m_bWaitNet, which blocks closing
 * until EventManager passes the server's ret to ReceiveRewardResult.
 */
using UnityEngine;
using System.Collections;

public class GoldBarEventPopup : MonoBehaviour {

	public Texture2D texTitle;
	public Texture2D texBody;

	public UITexture Texture_title;
	public UITexture Texture_body;
	
	public UILabel labTitle;
	public UILabel labInfoTxt_Up0;
	public UILabel labInfoTxt_Up1;
	public UILabel labInfoTxt_Down;
	public UILabel labRemainTimeTxt;		// 남은 시간
	public UILabel labRemainTimeValue;		// 이벤트 종료 시간. 
	public UILabel labCountTxt;
	public UILabel labCountValue;
	public UILabel labClose;
	public UILabel labReceive;
	public UILabel labByMail;
	
	public GameObject goLoading;
	public GameObject eventWindow;
	
	public GameObject[] GetIcon;
	
	// 획득을 위해 골드바를 보고하고 응답 받을 대까지 터치 못막음, 닫기 버튼 기능 없앰.
	bool m_bWaitNet;

	public GameObject buttonMask;
	private int m_iMyGoldBarCount;
	private int m_iNextRewardIndex;
	private int m_iNextGoldBarCount;


	public void ChangeLang() {
		labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(0);
		labInfoTxt_Up0.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(1);
		labInfoTxt_Up1.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(2);
		labInfoTxt_Down.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(3);
		labRemainTimeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(4);
		labCountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(5);
		labClose.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Close");
		labReceive.text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(7);
		labByMail.text = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(6);
	}

	public void OpenPopup() {
		eventWindow.SetActive(false);
		goLoading.SetActive(false);
		gameObject.SetActive(true);
		ChangeLang();
		// Both textures must be present; if either is missing, GetEventTexture clears and
		// downloads both.
		if (texTitle == null || texBody == null) {
			goLoading.SetActive(true);
			StartCoroutine(GetEventTexture());
		}
		else {
			ShowEventWidow();
		}
	}

	System.Collections.IEnumerator GetEventTexture() {
		texTitle = null;
		texBody = null;
		string titleUrl = EventManager.instance().getTitleTextureUrl();
		string bodyUrl = EventManager.instance().getBodyTextureUrl();
		
		// The URL is escaped before the request; a download error leaves that texture null.
		using(WWW www = new WWW(System.Uri.EscapeUriString(titleUrl))) {
			yield return www;
			if(string.IsNullOrEmpty(www.error)) {
				texTitle = www.texture;
			}
		}
		using(WWW www = new WWW(System.Uri.EscapeUriString(bodyUrl))) {
			yield return www;
			if(string.IsNullOrEmpty(www.error)) {
				texBody = www.texture;
			}
		}
		// A failed download shows the general popup and closes this one, so the next open tries
		// both downloads again.
		if (texTitle == null || texBody == null) {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
			goLoading.SetActive(false);
			gameObject.SetActive(false);
		}
		else {
			ShowEventWidow();
		}
	}

	public void ShowEventWidow() {
		Texture_title.mainTexture = texTitle;
		Texture_body.mainTexture = texBody;
		Texture_title.MakePixelPerfect();
		UpdateGetRewardInfo();
		labRemainTimeValue.text = GlobalData.Instance().GetRemainTime(EventManager.instance().GetEndTime());
		goLoading.SetActive(false);
		eventWindow.SetActive(true);
	}

	public void UpdateGetRewardInfo() {
		m_iMyGoldBarCount = EventManager.instance().GetMyEventGoldBar();
		labCountValue.text = m_iMyGoldBarCount.ToString();
		// The number of claimed tiers doubles as the index of the next tier. Example: 2 claimed
		// means index 2, and the third tier's eventCoin is needed.
		m_iNextRewardIndex = EventManager.instance().GetReceiveRewardCount();
		m_iNextGoldBarCount = EventManager.instance().GetNeedGoldBarCount(m_iNextRewardIndex);
		for (int i=0; i<GetIcon.Length; ++i) {
			GetIcon[i].SetActive(i < m_iNextRewardIndex);
		}
		// The button is masked when every tier is taken (need 0) or the balance is short. Example:
		// 25 against a need of 30 stays masked, while 30 unmasks it.
		if (m_iNextGoldBarCount == 0 || m_iMyGoldBarCount < m_iNextGoldBarCount) {
			buttonMask.SetActive(true);
		}
		else {
			buttonMask.SetActive(false);
		}
	}
	
	void Update() {
		if (eventWindow.activeSelf == true) {
			labRemainTimeValue.text = GlobalData.Instance().GetRemainTime(EventManager.instance().GetEndTime());
			// IsEndEvent also hides the gold bar buttons in both UIs.
			if (EventManager.instance().IsEndEvent()) {
				buttonMask.SetActive(true);
			}
		}
	}

	public void ClosePopup() {
		goLoading.SetActive(false);
		eventWindow.SetActive(false);
		gameObject.SetActive(false);
	}

	// backkey 추가
	public bool CheckBackKey(){
		
		// Reports the key as handled every time, even while a pending claim or the loading view
		// keeps the popup open.
		if(m_bWaitNet == false && goLoading.activeSelf == false){
			ClosePopup();
		}
		return true;
	}
	
	public void OnClickClose() {
		if (m_bWaitNet == true) {
			return;
		}
		ClosePopup();
	}
	
	public void OnClickReceive() {
		if (m_bWaitNet == true) {
			return;
		}
		m_bWaitNet = true;
		EventManager.instance().ReveiveReward();
	}
	
	public void ReceiveRewardResult(int num) {
		// Only ret 1 refreshes the counts and icons; ret 2 closes the popup before showing its
		// message.
		if(num == 1) {
			string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(7);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
			UpdateGetRewardInfo();
		}
		else if(num == 0) {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		else if(num == 2) {
			ClosePopup();
			string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		}
		else if(num == 3) {
			string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(8);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		}

		// Cleared after every ret, including values other than 0 to 3, so the popup can be closed
		// again.
		m_bWaitNet = false;
	}

}
