/*
 * Paints a package box: tints its cap with the given colour and shows a discount badge, with
 * offValue as a percentage, only when offValue is positive.
 */
using UnityEngine;

public class PackageItem : MonoBehaviour {
	public	UILabel			labOffValue;
	public	UILabel			labOffText;
	public	UISprite		sprCap;
	public	GameObject	    goOff;
	
	public void InitBox(Color color, int offValue) {	
		sprCap.color = color;
		if(offValue > 0)		{	
			goOff.SetActive(true);		
			labOffText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(16);
			labOffValue.text = offValue.ToString() + "%";
		}
		else		{
			goOff.SetActive(false);			
		}
	}
	


}
