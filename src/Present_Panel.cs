/*
 * On Awake, sends every present button's click to OnClickPresent on the shared popup control,
 * registers its panel there, and fills the labels from popup message 22.
 */
using UnityEngine;

public class Present_Panel : MonoBehaviour {

	public Class_Popup_Present_Panel Popup_Present_Panel;
	public UIButtonMessage[] btn_message;
	public UILabel Label_OK;
	
	void Awake()
	{
		for(int i=0; i<btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().popup_control.gameObject;                 
			btn_message[i].functionName = "OnClickPresent";
		}
		RF2UI_Control.instance().popup_control.Popup_Present_Panel = Popup_Present_Panel;

		string strMessage = RF2UI_Control.instance().popup_control.mPopupManager.GetPopupMessage(22);
		// Message 22 must hold at least three newline-separated lines, or reading index 1 or 2
		// throws.
		string[] strMessageArray =  strMessage.Split('\n');
		Popup_Present_Panel.text_Label_1.text = strMessageArray[0];
		Popup_Present_Panel.text_Label_2.text = strMessageArray[1];
		Popup_Present_Panel.text_Label_3.text = strMessageArray[2];

		Label_OK.text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_SellFish(4);
	}

	// Use this for initialization
	void Start () {
	
	}
}
