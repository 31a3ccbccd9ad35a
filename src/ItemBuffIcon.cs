/*
 * Shows a buff item icon in one of three looks (lit, gray idle or hidden), and opens the buy-item
 * window on click only in the gray idle look.
 */
using UnityEngine;

public class ItemBuffIcon : MonoBehaviour 
{
	public int index;
	public UISprite sprLight;
	public UISprite sprIcon;
	public UILabel labCount;
	
	bool m_bIsStateIdle;
	
	
	public void Show(bool isShow, bool isStateIdle)
	{
		// With battle UI off, the icon hides and returns before m_bIsStateIdle is updated, so
		// clicks keep the earlier idle state.
		if( RF2UI_Control.instance().NoUIBattle )
		{
			gameObject.SetActive(false);
			return;
		}
		
		if( isShow )
		{
			sprLight.gameObject.SetActive(true);
			sprIcon.gameObject.SetActive(true);
			labCount.gameObject.SetActive(true);
			
			sprIcon.color	= Color.white;
			
			gameObject.SetActive(true);
		}
		else
		{
			if( isStateIdle )
			{
				sprLight.gameObject.SetActive(false);
				sprIcon.gameObject.SetActive(true);
				labCount.gameObject.SetActive(true);
				
				sprIcon.color	= Color.gray;
				
				gameObject.SetActive(true);
				
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		
		m_bIsStateIdle	= isStateIdle;
	}
	
	public void SetCount(int count)
	{
		labCount.text	= count.ToString();
	}
	
	public void OnClickIcon()
	{
		if( !m_bIsStateIdle )
			return;
			
		RF2UI_Control.instance().buyItemWindow.ShowBuyItemWindow();
	}
}
