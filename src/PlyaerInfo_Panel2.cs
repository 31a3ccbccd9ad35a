/*
 * Fills a player-info panel once on Awake with localized captions, gear-derived stats, experience
 * and rank, and handles a one-time nickname change. Opening the nickname popup first fetches a
 * bad-word list (request 2001) and groups it by first letter. Registering validates the input with
 * IsBadWord, then sends request 2002, and OnChangeNickName applies or reports the server's answer.
 * bWait blocks button and back-key handling while a request is pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlyaerInfo_Panel2 : MonoBehaviour {


	public UITexture	userProfile;

	public UILabel		Rank_Label;
	public UILabel 		RankLV_Label;
	
	public UILabel  	playerSTR;
	public UILabel  	playerTEN;
	public UILabel  	playerLength;
	public UILabel  	playerName;
	
	public UISlider 	Player_Exp_Slider;
	
	public UILabel 		EXP_Value;
	public UILabel 		TotalEXP_Value;
	
	public UILabel[]	UI_FontText;// 캐릭터 능력치 등 보여주는 폰트들..
	public UILabel lengthFontText;



	public GameObject memberShipIcon;

	/**
	 * statusInfo
	 */
	public GameObject statusInfo;
	public UILabel statusInfoLabel;

	/**
	 * nickInput
	 */
	public GameObject goChangeNickBtn;
	public UILabel labNickChangeTxt;
	public GameObject goNickChangePanel;
    public UIInput nickInput;
    public UILabel nickErrorMsg;
    public UILabel nickDesc;
    public UILabel plzNickInputLabel;
    public UILabel labOnlyOneMsg;


	private bool bWait = false;
	private RF2UI_Control mUiControl;
	void Awake()
	{
		mUiControl = RF2UI_Control.instance();

		statusInfo.SetActive(false);
		// GetPlayerInfo(3) is not used; caption slots 3 to 5 take keys 4, 5 and 19.
		UI_FontText[0].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(0);	//Rank
		UI_FontText[1].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(1);	//Level
		UI_FontText[2].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(2);	//Power
		UI_FontText[3].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(4);	//Tension
		UI_FontText[4].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(5);	//Exp
		UI_FontText[5].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(19);	//AllExp
		
		lengthFontText.text  = mUiControl.m_UI_SystemFont.GetBattle_Pause(4);


		statusInfoLabel.text = mUiControl.m_UI_SystemFont.GetPlayerInfo(21);
		labNickChangeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("NewNick");
		plzNickInputLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(12);
        nickDesc.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(13);
        labOnlyOneMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("OnceNick");

		goNickChangePanel.SetActive(false);
		initInfo();
	}

	private void SetPlayerInfoRankLabel(int lv)
	{
		RankLV_Label.text = (lv).ToString();
		// Expects a 1-based level and looks up the rank name at lv - 1, e.g. rank 0 displays "1"
		// with name index 0.
		Rank_Label.text = mUiControl.m_SourceTextData.Get_RankName(lv - 1);
	}
	private void initInfo()
	{
		Player mPlayer = Player.Instance();
		int playerlevel = mPlayer.Rank;
		
		playerName.text = GameMain.Instance().NICKNAME;

		memberShipIcon.SetActive(Player.Instance().IsTotalVIP);

		playerSTR.text = mPlayer.Inventory.GetEquipRodData().power.ToString();
		// The bonus adds the player's bonus to the lure's, truncating the lure value to int, and
		// is appended in colored markup only when positive.
		int _plus = mPlayer.PlusPower;
		_plus += (int)mPlayer.Inventory.GetEquipLureData().powerPlus;	
		if( _plus > 0 ) playerSTR.text += "\n[7DF7FF](+" + _plus + ")[-]";
		playerTEN.text = mPlayer.Inventory.GetEquipLineData().tension.ToString();
		_plus = mPlayer.PlusTension;
		_plus += (int)mPlayer.Inventory.GetEquipLureData().tensionPlus;
		if( _plus > 0 ) playerTEN.text += "\n[7DF7FF](+" + _plus + ")[-]";

		int _plus2 = mPlayer.PlusLimit;
		playerLength.text = string.Format("{0:d3} ", mUiControl.GetDistanceValue(Mathf.RoundToInt(mPlayer.Inventory.GetEquipLineData().SnapDistance)));
		if( _plus2 > 0 ) playerLength.text += "\n[7DF7FF](+" + mUiControl.GetDistanceValue(_plus2) + ")[-]";

		// Below rank 99 the label shows current/next exp; at 99 or above the slider is full and
		// the next value shows "-".
		if(playerlevel < 99)
		{
			Player_Exp_Slider.value = mPlayer.CurExp/mPlayer.NextExp;
			EXP_Value.text = (int)mPlayer.CurExp + "/" + (int)mPlayer.NextExp;
			TotalEXP_Value.text = ((int)mPlayer.TotalExp).ToString();
		}
		else
		{
			Player_Exp_Slider.value = 1;
			EXP_Value.text = (int)mPlayer.CurExp + "/-";
			TotalEXP_Value.text = ((int)mPlayer.TotalExp).ToString();
		}
		
		SetPlayerInfoRankLabel(playerlevel+1);


		// The change-nickname button appears only while the nickname is temporary; a successful
		// change hides it.
		goChangeNickBtn.SetActive(GameMain.Instance().IsTempNickName);
		userProfile.GetComponent<ProfileImageLoader>().SetProfileByPlayer(GlobalData.Instance().login_SocialID);
	}


    /// <summary>
    /// 버튼 
    /// </summary>
    /// <param name="obj"></param>
	public void PlayerInfoBtnClick(GameObject obj)
	{
		switch (obj.name)
		{
		case "2_xBtn_PlayerInfo":
			mUiControl.ClosePlayerInfo();
			break;
		}
	}

	/// <summary>
	/// Dispatches by clicked object name; every case is ignored while bWait is set.
	/// </summary>
	void OnBtn(GameObject go)
	{
		if(bWait) return;
		switch(go.name)
		{
		case "StatusInfoBtn":
			statusInfo.SetActive(true);
			break;
		case "200_BackgroundWindow":
			statusInfo.SetActive(false);
			break;

			//  -------------- nick Name 관련 - 
		case "NickChangetBtn":
			OpenNickInputPopup();
			break;

			//닉네임 입력. ( 팝업)
		case "NickRegistBtn":
			// 뱃지 워드 체크.
			if(!IsBadWord(nickInput.value))
			{
				// Runs only when validation passed. Emojis are stripped after the checks, and the
				// name is stored on GameMain, where Json_2002's constructor reads NewNickName.
				bWait = true;
				string newNick = nickInput.value;
				newNick = FenmevanString.RemoveEmojiString(newNick);
				GameMain.Instance().NewNickName = newNick;
				RF2UI_Control.instance().facebook_json.SetJsonData(2002, true, OnChangeNickName);
			}
			break;
		case "20_xBtn_Nick":
			goNickChangePanel.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// 백 키..
	/// </summary>
	public void checkBackKey()
	{
		// Back closes the nickname popup first, then the whole panel, and does nothing while a
		// request is pending.
		if(bWait) return;
		if(goNickChangePanel.gameObject.activeSelf)
		{
			goNickChangePanel.SetActive(false);
			return;
		}
		if(this.gameObject.activeSelf)
		{
			mUiControl.ClosePlayerInfo();
			return;
		}
	}

	/// <summary>
	/// The first call only requests the bad-word list; OnBadWordList calls back here once the list
	/// is built, so the popup opens on that second pass. If the reply's ret is not 1, badwords
	/// stays null and the popup does not open.
	/// </summary>
	private void OpenNickInputPopup()
	{
		// nick input popup open
		if(badwords == null)
		{
			bWait = true;
			RF2UI_Control.instance().facebook_json.SetJsonData(2001, false, OnBadWordList);			
		}
		else
		{
			nickErrorMsg.gameObject.SetActive(false);
			labOnlyOneMsg.gameObject.SetActive(true);
			goNickChangePanel.SetActive(true);
		}
	}

	/// <summary>
	/// 아이디 제한 배열.
	/// </summary>
	/// <param name="wwwdata">Wwwdata.</param>
	public void OnBadWordList(string wwwdata)
	{
		
		Result_2001 rr = JsonFx.Json.JsonReader.Deserialize<Result_2001>(wwwdata);
		if(rr.ret == 1)
		{
			// Words are lower-cased and bucketed by their first character, e.g. "abc" goes under
			// "a"; an empty word would make Substring throw.
			badwords = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
			for(int j=0; j<rr.data.WordList.Count; ++j)
			{
				string bad = rr.data.WordList[j].word.ToLower();
				string sFirst = bad.Substring(0,1);
				string bad2 = bad;
				if(badwords.ContainsKey(sFirst))
				{
					badwords[sFirst].Add(bad2);
				}
				else
				{
					badwords.Add(sFirst, new System.Collections.Generic.List<string>());
					badwords[sFirst].Add(bad2);
				}
			}
			OpenNickInputPopup();
		}
		bWait = false;
	}

	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> badwords;
	private void NickErrorClose()
	{
		nickErrorMsg.gameObject.SetActive(false);
		labOnlyOneMsg.gameObject.SetActive(true);
	}
	/// <summary>
	/// 한글 배열 체크
	/// </summary>
	/// <returns><c>true</c>, if word was badworded, <c>false</c> otherwise.</returns>
	/// <param name="value">Value.</param>
	public bool IsBadWord(string value)
	{
        // Returns true (rejected) after showing a message. The checks run in order: empty input
        // box, lowered length outside 2 to 10, any character other than ASCII letters, digits or
        // Hangul syllables, then any listed bad word. The empty check reads nickInput.value rather
        // than the argument.
        value = value.ToLower();
        if (string.IsNullOrEmpty(nickInput.value))
        {
            nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("InputNick");
			labOnlyOneMsg.gameObject.SetActive(false);
			nickErrorMsg.gameObject.SetActive(true);
			// Invoke looks up NickErrorClose by name, so renaming that method silently stops the
			// 1.5 s reset of the labels.
			Invoke("NickErrorClose", 1.5f);
            return true;
        }
		if(value.Length <2 || value.Length > 10)
		{
			nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("ErrorNick");
			labOnlyOneMsg.gameObject.SetActive(false);
			nickErrorMsg.gameObject.SetActive(true);
			Invoke("NickErrorClose", 1.5f);
			return true;
		}

		if(System.Text.RegularExpressions.Regex.IsMatch(value, "[^a-zA-Z0-9가-힣]"))
		{
			nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("SpecialNick");
			labOnlyOneMsg.gameObject.SetActive(false);
			nickErrorMsg.gameObject.SetActive(true);
			Invoke("NickErrorClose", 1.5f);
			return true;
		}

		// For each character, only bad words starting with it are tested, but each one is matched
		// anywhere in the name via Contains, e.g. "xbadx" is caught while scanning the b.
		for(int i=0; i<value.Length; ++i )
		{
			string sFirst = value.Substring (i,1);
			if( badwords.ContainsKey(sFirst) )
			{
				List<string> bwlist = badwords[sFirst];
				for( int j = 0; j < bwlist.Count; ++j )
				{
					if( value.Contains(bwlist[j]))
					{
						nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("BadNick");
						nickErrorMsg.gameObject.SetActive(true);
						labOnlyOneMsg.gameObject.SetActive(false);
						Invoke("NickErrorClose", 1.5f);
						return true;
					}
				}
			}
		}	

		int st = -1;
		int len = value.Length;
		for(int i=0; i<len; ++i )
		{
			char one = value[i];
			if( one >= 0xac00 && one <= 0xd7af )
			{
				if(st == -1) st = i + 1;
				else
				{
					int rest = i - st;
					if(rest == 0)
					{
						st = i + 1;
					}
					else
					{
						value = value.Remove(st, rest);
						st = -1;
						len = value.Length;
						i = -1;
					}
				}
			}
		}
		// Reaching here means every check passed.
		return false;
	}

	/// <summary>
	/// On Change Nick Name
	/// </summary>
	/// <param name="wwwdata">Wwwdata</param>
	private void OnChangeNickName(string wwwdata)
	{
		// ret 1 adopts the server's returned name rather than the typed one and hides the change
		// controls; ret 2 reports a duplicate and leaves the popup open; any other value shows
		// popup 32. bWait is cleared in all three cases.
		Result_2002 rr = JsonFx.Json.JsonReader.Deserialize<Result_2002>(wwwdata);
		if(rr.ret == 1)
		{
			GameMain gm = GameMain.Instance();

			gm.NICKNAME = rr.data.nickName;
			playerName.text = gm.NICKNAME;
			gm.IsTempNickName = false;

			goChangeNickBtn.SetActive(false);
			goNickChangePanel.SetActive(false);
		}
		else if(rr.ret == 2)
		{
			nickErrorMsg.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("DuplicateNick");
			nickErrorMsg.gameObject.SetActive(true);
			labOnlyOneMsg.gameObject.SetActive(false);
			Invoke("NickErrorClose", 1.5f);
		}
		else
		{
			// error
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
		bWait = false;
	}
}
