/*
 * Fills the inbox screen's fixed labels with localized text from the shared system-font table, so
 * calling ChangeLange_InBox again after a language change relabels the screen in place.
 */
using UnityEngine;

public class InBox : MonoBehaviour {

	public UILabel[] UI_FontText;

	//multi launguage
	public void ChangeLange_InBox()
	{
		// UI_FontText needs at least 15 entries; slots 0 and 8 share the gift heading, 9 and 10
		// share the mail heading, and slot 2 is left as it is.
		UILabel inbox_title = UI_FontText[0];
		string lang = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Gift ();
		UI_FontText[8].text = lang;
		inbox_title.text = lang;
		UI_FontText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (1);
		UI_FontText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (4);
		UI_FontText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (5);
		UI_FontText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (6);
		UI_FontText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (7);
		UI_FontText[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (8);

		UILabel inbox_title2 = UI_FontText[9];
		lang = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Mail ();
		UI_FontText[10].text = lang;
		inbox_title2.text = lang;
		UI_FontText[11].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Mailwillbe ();
		UI_FontText[12].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox_Youcurrently ();
		UI_FontText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (0);
		UI_FontText[14].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey ("ReceiveAll");
	}
}
