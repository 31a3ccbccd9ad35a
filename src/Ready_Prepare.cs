/*
 * Fills seven labels with localized text: five from the prepare table (keys 1 and 3 to 6), one
 * from the store table and one from the quest table. UI_FontText must hold at least seven labels
 * in that order.
 */
using UnityEngine;

public class Ready_Prepare : MonoBehaviour
{

    //System Font

    public UILabel[] UI_FontText;

    public void ChangeLang_Ready_Prepare()
    {
        UI_FontText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(1);
        UI_FontText[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(3);
        UI_FontText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(4);
        UI_FontText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(5);
        UI_FontText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare(6);
        UI_FontText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
        UI_FontText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetQuest(2);
    }
    
}
