/*
 * Sets up the pause panel when it loads. Every button is routed to the popup control's
 * OnClickQuestInfo, the popup control's Popup_Pause_Panel is replaced with this one, and localized
 * labels are filled.
 */
using UnityEngine;

public class Pause_Panel : MonoBehaviour
{
	public Class_Popup_Pause_Panel Popup_Pause_Panel;
	public UIButtonMessage[] btn_message;
	public UILabel[] UI_FontText;

	void Awake()
	{
		for(int i=0; i<btn_message.Length; i++)
		{
			btn_message[i].target = RF2UI_Control.instance().popup_control.gameObject;
			
			btn_message[i].functionName = "OnClickQuestInfo";
		}

		// override
		RF2UI_Control.instance().popup_control.Popup_Pause_Panel = Popup_Pause_Panel;

		UI_FontText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause( (int)RF2UI_SystemFont.Type_Battle_Pause.CurrentWorldMap );
		UI_FontText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause( (int)RF2UI_SystemFont.Type_Battle_Pause.RemainingQuest );
		UI_FontText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetBattle_Pause( (int)RF2UI_SystemFont.Type_Battle_Pause.MapLevel );
		
		// Coin and bucks counts are written only when at least two labels exist: index 0 gets
		// coins and index 1 gets bucks.
		if(Popup_Pause_Panel.CoinBucks_Label != null && Popup_Pause_Panel.CoinBucks_Label.Length > 1)
		{
			Player player = Player.Instance();
			Popup_Pause_Panel.CoinBucks_Label[0].text = player.Coins.ToString();
			Popup_Pause_Panel.CoinBucks_Label[1].text = player.Bucks.ToString();
		}		
	}
}
