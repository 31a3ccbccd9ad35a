/*
 * Sets the reward label texts on the first Update after each enable, so the labels follow the
 * current language.
 */
using UnityEngine;

public class Popup_Reward : MonoBehaviour {

	public UILabel[] UI_FontText;

	private bool bOnEnable = false;
	
	// Update is called once per frame
	void Update () {

		if (bOnEnable)
		{
			bOnEnable = false;

			for(int i=0; i<UI_FontText.Length; i++)
			{
				if( UI_FontText[i] != null)
				{
					// Index 2 takes a daily special text; every other index i takes reward text i.
					if (i ==2)
					{
						UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(5);
					}
					else
					{
						UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetPopup_Reward(i);
					}
				}
			}
		}
	}

	void OnEnable()
	{
		bOnEnable = true;
	}
}
