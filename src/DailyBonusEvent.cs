/*
 * Shows the attendance bonus panel with one AttendItem per day. showDailyPopUP reads the cached
 * result_Json_4012 reply and checks every day before conCount. When a new reward is flagged, it
 * leaves the latest day unchecked, hides the button and records that day in effIndex. A later call
 * to OnFinishScale checks that day with its effect, plays the sound at the saved volume and shows
 * the button again.
 */
using System;
using JsonFx.Json;
using UnityEngine;

public class DailyBonusEvent : MonoBehaviour
{
	public AttendItem[] attendItem = new AttendItem[7];

	public GameObject DailyBonus_Panel;
	public UILabel lbDailyBonus;

	private readonly int TEXT_DAILY_BONUS = 12;
	public UILabel lowerMessage;
	private readonly int TEXT_REWARD_SEND = 15;

	public AudioSource getSound;

	Result_4012 resultList;
	string monthText;
	bool bShowBonus;

	bool bPlaySound;

	int effIndex = 0;
	public UIButtonMessage btnMessage;

	private void showDailyPopUP(bool bShowEffect)
	{
		string[] sTextList = RF2UI_Control.instance().m_UI_SystemFont.GetDailyText();
		resultList = RF2UI_Control.instance().facebook_json.result_Json_4012;

		// The effect plays only when the caller asks for it and the reply has newMail equal to 1.
		bool bIsNew = ((resultList.newMail == 1 && bShowEffect) ? true : false);
		int iConCount = resultList.conCount;

		// The # in the localized text is replaced by conCount; conCount 3 means days 0 to 2 are
		// handled as attended.
		lowerMessage.text = sTextList[TEXT_REWARD_SEND].Replace("#", (string.Empty + iConCount));

		btnMessage.gameObject.SetActive(true);
		// A value of -1 means no effect is pending, so OnFinishScale does nothing.
		effIndex = -1;

		for(int i=0; i<attendItem.Length; i++)
		{
			if(i < iConCount)
			{
				// Only the newest attended day, at conCount - 1, is held back for the effect.
				if(bIsNew && (i == (iConCount-1)) )
				{
					bPlaySound = true;
					bShowBonus = true;
					GlobalData.Instance().IsShowDailyBonusEvent = bShowBonus;

					effIndex = i;

					attendItem[i].CheckItem(false,false);
					btnMessage.gameObject.SetActive(false);
				}
				else
				{
					attendItem[i].CheckItem(true,false);
				}
			}
			else
			{
				attendItem[i].CheckItem(false,false);
			}
		}
	}

	public void InitStartDailyBonusEvent()
	{
		bShowBonus = GlobalData.Instance().IsShowDailyBonusEvent;
		// Overwrites any panel set in the inspector with this object; ShowDailyBonus needs this to
		// have run first.
		DailyBonus_Panel = this.gameObject;
		btnMessage.target = RF2UI_Control.instance().gameObject;
		btnMessage.functionName = "OnClickBTN";

	}

	public void resetShowBonus()
	{
		bShowBonus = false;
		GlobalData.Instance().IsShowDailyBonusEvent = bShowBonus;
		RF2UI_Control.instance().setShowDaily(false);
	}

	public void ShowDailyBonus(bool bShowEffect)
	{
		showDailyPopUP(bShowEffect);
		DailyBonus_Panel.SetActive(true);
	}

	public void OnFinishScale()
	{
		if(effIndex >= 0)
		{
			attendItem[effIndex].CheckItem(true,true);
			getSound.volume = SettingData.Instance().soundVolume;
			getSound.Play();
			btnMessage.gameObject.SetActive(true);
		}
	}
}
