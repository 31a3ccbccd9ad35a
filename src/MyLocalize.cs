/*
 * Sets this object's UILabel text from the string table by keyValue once the system font data has
 * loaded, and sets it again whenever the app language changes. With isHideEtc on, the label is
 * blanked for any language other than KO, EN, ZH, JA and TC.
 */
#region Using Declarations
using UnityEngine;
#endregion
public class MyLocalize : MonoBehaviour
{
	RF2UI_Control	mUIControl;
	private	bool	bIsInit = false;
	int	mCurrentLanguage = -1;
	
	UILabel mLabel;
    public string keyValue;
	public bool  isHideEtc; // 영어랑, 중국, 일어 한국어 만 보이게함.
	
	void Update()
	{
		// Initialisation polls every frame until loading ends; mLabel and the text are set only
		// from then on.
		if( bIsInit == false )
		{
			if( mUIControl == null ) {
				mUIControl = RF2UI_Control.instance();
			}

			if( mUIControl.m_UI_SystemFont.bLoadEnd == true ) {
				mLabel = transform.GetComponent<UILabel>();
				setValue();
				bIsInit = true;
			}
		}
		else {
			// mCurrentLanguage is -1 until the first setValue and afterwards holds the language
			// last applied.
			if( mCurrentLanguage != GlobalData.AppLanguage ) {
				setValue();
			}
		}
	}

	void setValue()
	{
		mLabel.text = mUIControl.m_UI_SystemFont.GetStringByKey(keyValue);
		mCurrentLanguage = GlobalData.AppLanguage;
		
		// 언어별 분기 한영중일 만 보이게 처리함.
		if(isHideEtc)
		{
			switch(GlobalData.AppLanguage)
			{
				case (int) GlobalData.language.KO:
				{
					break;	
				}
				case (int) GlobalData.language.EN:
				{
					break;	
				}
				case (int) GlobalData.language.ZH:
				{
					break;	
				}
				case (int) GlobalData.language.JA:
				{
					break;	
				}
				case (int) GlobalData.language.TC:
				{
					break;	
				}
				default:
				{
					mLabel.text = string.Empty;
					break;	
				}				
			}
		}
	}
}
