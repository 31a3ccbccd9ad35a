/*
 * Server notice popup with two views. Init fills the maintenance view from a Result_90 reply, and
 * OpenUpdateNotice switches to the update view; both hide the block panel and show the shared
 * popup backdrop. Button clicks arrive in OnBtn by object name. m_bIsForceUpdate is set by
 * OpenUpdateNotice and cleared by Init, and it decides whether closing the update view quits the
 * app.
 */
using UnityEngine;

public class Maintenance : MonoBehaviour {
	
	public UILabel mTitle;
	public UILabel startDate;
	public UILabel endDate;
	
	public UILabel mContent;
	public string mURL;
	public UILabel goCafeBtnLabel;
	public UILabel goAskBtnLabel;

	public GameObject goUpdate;
	public GameObject goNoneUpdate;
	public UILabel labUpdate;

	bool m_bIsForceUpdate;
	
	void OnBtn(GameObject go)
	{
		switch(go.name)
		{
			case "GoCafeBtn":
				Application.OpenURL(mURL);
				break;
			case "GoAsk":
				Setting_Phone_Panel.SendAsk();
				break;
			case "XBtn":
				Application.Quit();
				break;
			case "OKBtn":
				Application.Quit();
				break;
			case "GoUpdate":
				GlobalData.Instance().GoUpdate();
				break;
			// When the update is not forced, closing hides the backdrop, tells facebook_json the
			// update was cancelled and destroys this popup, so the app keeps running.
			case "XBtn_update":
				if(m_bIsForceUpdate)
				{
					Application.Quit();
				}
				else
				{
					RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
					RF2UI_Control.instance().facebook_json.CancelUpdate();
					DestroyObject(this.gameObject);
				}

				break;
		}
	}
	
	public void Init(Result_90 ret)
	{
		RF2UI_Control.instance().blockPanel.SetActive(false);
		//reset sibling popup
		RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);

		goUpdate.SetActive(false);
		goNoneUpdate.SetActive(true);
		
		mTitle.text = ret.data.server_msg;
		startDate.pivot = UIWidget.Pivot.Center;
		endDate.pivot = UIWidget.Pivot.Center;
		mContent.pivot = UIWidget.Pivot.Center;	
		mURL = ret.data.URL;
				
		
		
		// ret picks the text. With 90, the long message gets a localized prefix and the contact
		// button label is set. With 80, the message is shown as it is and the cafe button label is
		// set. With 81, the contact label is set and both dates are emptied. Other codes leave the
		// content, dates and button labels as they were.
		if(ret.ret == 90)
		{
			mContent.text =  RF2UI_Control.instance().m_UI_SystemFont.GetLogin((int)RF2UI_SystemFont.Type_Login.ServerLongMessage) + ":" + ret.data.server_long_msg;
			goAskBtnLabel.text =  RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting((int)RF2UI_SystemFont.Type_Popup_Setting.ContactUs);			
			// Start and end times are epoch milliseconds, turned into local "yyyy-MM-dd HH:mm"
			// text by FPTimeZone.GetDate.
			startDate.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin((int)RF2UI_SystemFont.Type_Login.MaintenanceStart) + ":" + FPTimeZone.GetDate(ret.data.start_time);
			endDate.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin((int)RF2UI_SystemFont.Type_Login.MaintenanceEnd) + ":" + FPTimeZone.GetDate(ret.data.end_time);
			
		}
		else if(ret.ret == 80)
		{
			mContent.text =  ret.data.server_long_msg;
			goCafeBtnLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting((int)RF2UI_SystemFont.Type_Popup_Setting.GoCafe);
			startDate.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin((int)RF2UI_SystemFont.Type_Login.MaintenanceStart) + ":" + FPTimeZone.GetDate(ret.data.start_time);
			endDate.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin((int)RF2UI_SystemFont.Type_Login.MaintenanceEnd) + ":" + FPTimeZone.GetDate(ret.data.end_time);
		}
		else if(ret.ret == 81)
		{
			mContent.text =  ret.data.server_long_msg; //  로그인 불가 팝업
			goAskBtnLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Setting((int)RF2UI_SystemFont.Type_Popup_Setting.ContactUs);
			startDate.text = string.Empty;
			endDate.text =string.Empty;
		}

		m_bIsForceUpdate = false;
		
	}

	public void OpenUpdateNotice(bool isForceUpdate)
	{
		RF2UI_Control.instance().blockPanel.SetActive(false);
		//reset sibling popup
		RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);
		
		goNoneUpdate.SetActive(false);
		goUpdate.SetActive(true);
		m_bIsForceUpdate = isForceUpdate;
				
		string msg = string.Empty;
		if(m_bIsForceUpdate)
		{
			// The forced-update message 24 has its "#.#.#" token replaced with the server version
			// as text; message 25 is used unchanged.
			msg = PopupManager.Instance().GetPopupMessage(24);
			msg = msg.Replace("#.#.#", Setting_Phone_Panel.VersionIntToString(GlobalData.Instance().ServerVersion));
		}
		else
			msg = PopupManager.Instance().GetPopupMessage(25);
		
		labUpdate.text = msg;
	
	}
}
