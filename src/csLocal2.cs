/*
 * Assigns one of two localized UI atlases to this object's UISprite on Awake, choosing by
 * localNum.
 */
using UnityEngine;

public class csLocal2 : MonoBehaviour
{
	public int localNum;
	
	void Awake()
	{
		if( RF2UI_Control.instance() != null )
		{
			if( localNum == 1 )
				GetComponent<UISprite>().atlas = RF2UI_Control.instance().popup_control.Localize_01_UI;
			else
				GetComponent<UISprite>().atlas = RF2UI_Control.instance().popup_control.Localize_02_UI;
		}
	}
}
