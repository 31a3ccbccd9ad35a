/*
 * Fills the loading screen on start. It shows a general tip in two labels, then either a normal
 * tip or an item tip with its icon and name. When ranking data is present, it also shows a
 * randomly chosen champion from last week. All text comes from RF2UI_Control's system-font tables.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class LoadingTip : MonoBehaviour
{
	public	GameObject[]	Item_Icon;
	public	GameObject[]	Tip_Group;
	public	UILabel			spTip_Normal;
	public	UILabel			spTip_Item;
	public	UILabel			spTip_Item_Name;
	
	bool	bTipNormal = true;
	int		m_iIconTipKind;
	
	public UILabel Label_Tip;
	public UILabel Label_Tip2;
	public UILabel labLastWeekChamps; // 지난주 챔피언 알림.
	
	void Start ()
	{	
		GameMain.Instance().LoadingEnd = false;
		string sTip = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Tip();
		Label_Tip.text = sTip;
		Label_Tip2.text = sTip;
		// Tip 나오는 확률 70% 허낭, 아이템 Tip은 30%확률로 처리
		if (UnityEngine.Random.Range(0,100) < 70)
		{
			// Random.Range on ints returns 0 to 99, so values 0 to 69, 70 cases out of 100, choose
			// the normal tip.
			bTipNormal = true;
		}
		else
		{
			bTipNormal = false;
		}
		
		// 70% 확률 Tip, 30% 확률 아이템 Tip Setting
		if (bTipNormal)
		{
			Tip_Group[0].SetActive( true );
			Tip_Group[1].SetActive( false );
			spTip_Normal.text = RF2UI_Control.instance().m_UI_SystemFont.GetNormalTip();
		}
		else
		{
			Tip_Group[0].SetActive( false );
			Tip_Group[1].SetActive( true );
			
			// Every icon is hidden first so only the one for the chosen tip stays visible; the
			// returned index must be within Item_Icon.
			for (int i=0;i<Item_Icon.Length;i++)
			{
				Item_Icon[i].SetActive( false );
			}
			m_iIconTipKind = RF2UI_Control.instance().m_UI_SystemFont.GetItemTipRand();
			spTip_Item.text = RF2UI_Control.instance().m_UI_SystemFont.GetItemTipText( m_iIconTipKind );
			Item_Icon[m_iIconTipKind].SetActive(true);
			
			spTip_Item_Name.text = RF2UI_Control.instance().m_UI_SystemFont.GetItemTipName( m_iIconTipKind );
		}

		// 지난주 챔피언 정보 로딩중에 표시함.
		if(2 < Tip_Group.Length && null != RF2UI_Control.instance().champsTopRanker)
		{
			// The champion panel is only filled when Tip_Group has a third entry and ranking data
			// has loaded.
			int length = RF2UI_Control.instance().champsTopRanker.data.list.Count;
			if(0 < length)
			{
				labLastWeekChamps.text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(4);
				// The upper bound is exclusive, so idx is always a valid index into the list.
				int idx = UnityEngine.Random.Range(0, length);
				Tip_Group[2].GetComponent<ChanpionRankItem>().SetInfo(RF2UI_Control.instance().champsTopRanker.data.list[idx], -1);
				Tip_Group[2].SetActive(true);			

			
			}
			else
			{
				Tip_Group[2].SetActive(false);
			}
		}
		else
		{
			Tip_Group[2].SetActive(false);
		}
	}
}
