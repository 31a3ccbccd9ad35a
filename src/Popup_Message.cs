/*
 * Fills its two labels with texts in the current language and handles the exit popup's buttons,
 * quitting the app on the positive one.
 */
using UnityEngine;

public class Popup_Message : MonoBehaviour {

	public UILabel Label_Message;
	public UILabel Label_ExitMsg;

	public void ChangeLang_PopupMessage()
	{
		if(Label_Message != null)
		{
			Label_Message.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Message(0);       
		}

		if(Label_ExitMsg != null)
		{
			Label_ExitMsg.text = RF2UI_Control.instance().popup_control.mPopupManager.GetPopupMessage(81);
		}
	}

	public void onClickExitPopup(GameObject obj)
	{
		// Any other button name only hides this popup.
		if (obj.name == "2_positive_btn" )
		{
			Application.Quit();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
}
