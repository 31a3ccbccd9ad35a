/*
 * Map-open popup. Closing hides its window and itself, and when m_bIsLvOpen is set it also asks
 * the popup control to close its open-map popup.
 */
using UnityEngine;

public class OpenMapPopup : MonoBehaviour 
{	
	public GameObject	objMapOpenWindow;
	public UISprite		sprMapThumnail;
	public UILabel		labMapName;
	
	bool				m_bIsLvOpen;

	public void ShowPopup( bool isLvOpen, int mapIndex )
	{
	}

	public void OnClickClose()
	{
		objMapOpenWindow.gameObject.SetActive( false );
		this.gameObject.SetActive(false);
		
		if( m_bIsLvOpen == true )
		{
			RF2UI_Control.instance().popup_control.CloseOpenMapPopup();
		}
	}
}
