/*
 * Runs a ranking popup with weekly, hall-of-fame and last-week tabs. On creation it asks the
 * server for the weekly data and blocks closing until a reply arrives. The reply handlers
 * deserialize the JSON into result_weekly or result_hof and call SetTab. SetTab fills the player's
 * own rank labels, writes tie-aware rankings into the loaded list, and passes the list count to
 * the draggable panel. The panel then calls RankItemChanged for each row, which reads from
 * whichever result matches champsType; a reply whose ret is not 1 clears the block, calls
 * ClosePopup and shows a general popup.
 */
using JsonFx.Json;
using UnityEngine;
using Belsatix.Facebook_V4;

public class ChampionShipPopup : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently created popup; nothing in this class clears it.
	/// </summary>
	public static ChampionShipPopup Instance{get; private set;}

	public GameObject goWeeklyActive;
	public GameObject goHofActive;
	public GameObject goLastWeekActive;
	public GameObject goLastWeekDeactive;
	public GameObject goChampionshipPanel;

	public UILabel labMyRanking;
	public UILabel labMyRankTxt;
	public UILabel labMyScore;

	public UILabel labExpireTimeActive;
	public UILabel labExpireTimeDeActive;

	public GameObject goInfo;

	/// <summary>
	/// Entries 0 to 10 are filled by ChangeLang, and 7 (the my-rank caption) and 10 are also
	/// toggled by SetTab, so the array needs at least 11 labels.
	/// </summary>
	public UILabel[] localLabel;
	public UILabel labNoHof;

	/// <summary>
	/// Tab last drawn; RankItemChanged reads it to pick the weekly or hall-of-fame list, and
	/// OnClickButton uses it to skip re-requesting the open tab.
	/// </summary>
	Champs_Type champsType;
	public UIDraggablePanel2 mDraggablePanel;

	Result_7301 result_weekly;
	Result_7302 result_hof;

	/// <summary>
	/// True from Awake until a tab is drawn or a reply fails, so ClosePopup and the back key do
	/// nothing while the first request is pending.
	/// </summary>
	bool mbBlockDestroy;
	/// <summary>
	/// Both are copied from the last successful weekly reply; mLEndWeekly also feeds the
	/// remaining-time text on an empty hall-of-fame tab.
	/// </summary>
	int miWeekNumber = 0;
	long mLEndWeekly = 0;

	/// <summary>
	/// Decides which tab OnWeeklyReturn opens, because the weekly and last-week tabs share one
	/// request and one callback.
	/// </summary>
	public int rankType;

	void Awake()
	{
		Instance = this;

		goInfo.SetActive(false);
		ChangeLang();

		// Row template for the list, loaded before any Init call on the panel.
		mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "ChampionShipItem");

		mbBlockDestroy = true;
		rankType = (int)eRANK_TYPE.WEEKLY;
		// First request; the popup stays blocked until OnWeeklyReturn runs.
		RF2UI_Control.instance().facebook_json.SetJsonData(7301,true, OnWeeklyReturn);
	}

	void Start ()
	{
	}

	void ChangeLang()
	{
		localLabel[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_TITLE);

		string strRanking = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_RANKING);
		localLabel[1].text = strRanking;
		localLabel[2].text = strRanking;
		string strPoint = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_POINT);
		localLabel[3].text = strPoint;
		localLabel[4].text = strPoint;

		localLabel[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_COUNT);
		localLabel[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_REWARD);
		localLabel[7].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament((int)eTOURNAMENT_FONT.MY_RANK);

		localLabel[8].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_EXPIRE);
		localLabel[9].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_EXPIRE);

		localLabel[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament((int)eTOURNAMENT_FONT.ENTER_EASY);
	}

	/// <summary>
	/// Instantiates the popup prefab under the popup UI root; Awake on the new instance then starts
	/// the weekly request.
	/// </summary>
	public static void OpenChampionShip()
	{
		GameObject ChampionShip_prefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "ChampionShipPopup");
		NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup, ChampionShip_prefab);
	}

	public void SetTab(Champs_Type cType)
	{
		if(!goChampionshipPanel.activeSelf)
		{
			goChampionshipPanel.SetActive(true);
		}

		champsType = cType;

		if(cType == Champs_Type.Weekly)
		{
			goWeeklyActive.SetActive(true);
			goHofActive.SetActive(false);
			labNoHof.gameObject.SetActive(false);
			goLastWeekActive.SetActive(false);

			// A score of 0 or less hides the rank and score labels and shows localLabel[10] in
			// place of the my-rank caption.
			if(result_weekly.data.myScore > 0)
			{
				labMyRanking.text = result_weekly.data.myRank.ToString();
				labMyScore.text = result_weekly.data.myScore.ToString();

				labMyRanking.gameObject.SetActive(true);
				labMyScore.gameObject.SetActive(true);
				localLabel[7].gameObject.SetActive(true);
				localLabel[10].gameObject.SetActive(false);
			}
			else
			{
				labMyRanking.gameObject.SetActive(false);
				labMyScore.gameObject.SetActive(false);
				localLabel[7].gameObject.SetActive(false);
				localLabel[10].gameObject.SetActive(true);
			}

			// Both expiry labels get the same text, so it is correct whichever one is visible.
			string sEndTime = GlobalData.Instance().GetRemainTime(result_weekly.data.endTime);
			labExpireTimeActive.text = sEndTime;
			labExpireTimeDeActive.text = sEndTime;

			mDraggablePanel.RemoveAll();
			mDraggablePanel.ResetPosition();

			// Ranks entries by comparing each score with the one before it, so equal neighbours
			// share the rank of the first: scores 500, 500, 300 give ranks 1, 1, 3. The list order
			// from the server decides the ranks. Starting oldScore at -1 gives the first entry
			// rank 1 for any score other than -1.
			int iRank = 0;
			int totalCount = result_weekly.data.list.Count;
			int iScore = 0;
			int oldScore = -1;
			for(int i=0; i<totalCount; i++)
			{
				iScore = result_weekly.data.list[i].score;

				if(iScore != oldScore)
				{
					iRank = i+1;
				}
				result_weekly.data.list[i].ranking = iRank;
				oldScore = iScore;
			}

			// Init receives only the count; each row is filled by index through RankItemChanged,
			// so the rankings must be written before this call.
			mDraggablePanel.Init(totalCount, RankItemChanged);
		}
		else if(cType == Champs_Type.Hof)
		{
			goWeeklyActive.SetActive(false);
			goHofActive.SetActive(true);
			goLastWeekActive.SetActive(false);

			labMyRanking.text = result_hof.data.myRank.ToString();
			labMyScore.text = result_hof.data.myPoint.ToString();

			mDraggablePanel.RemoveAll();
			mDraggablePanel.ResetPosition();

			int totalCount = result_hof.data.list.Count;

			// With an empty hall of fame, all personal labels are hidden and labNoHof shows the
			// time left until mLEndWeekly, which comes from the last weekly reply.
			if(totalCount == 0)
			{
				labMyRanking.gameObject.SetActive(false);
				labMyScore.gameObject.SetActive(false);
				localLabel[7].gameObject.SetActive(false);
				localLabel[10].gameObject.SetActive(false);;
				labNoHof.gameObject.SetActive(true);
				labNoHof.text = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetChamp((int)eCHAMP_FONT.CHAMP_BACK), GlobalData.Instance().GetRemainTime(mLEndWeekly));;
			}
			else
			{		
				labNoHof.gameObject.SetActive(false);

				if(result_hof.data.myPoint > 0)
				{
					labMyRanking.text = result_hof.data.myRank.ToString();
					labMyScore.text = result_hof.data.myPoint.ToString();

					labMyRanking.gameObject.SetActive(true);
					labMyScore.gameObject.SetActive(true);
					localLabel[7].gameObject.SetActive(true);
					localLabel[10].gameObject.SetActive(false);
				}
				else
				{
					labMyRanking.gameObject.SetActive(false);
					labMyScore.gameObject.SetActive(false);
					localLabel[7].gameObject.SetActive(false);
					localLabel[10].gameObject.SetActive(true);
				}

				// Same neighbour-based ranking as the weekly tab, applied to the hall-of-fame
				// list.
				int iRank = 0;
				int iScore = 0;
				int iOldScore = -1;
				for(int i=0; i<totalCount; i++)
				{
					iScore = result_hof.data.list[i].score;

					if(iScore != iOldScore)
					{
						iRank = i+1;
					}
					result_hof.data.list[i].ranking = iRank;
					iOldScore = iScore;
				}

				mDraggablePanel.Init(totalCount, RankItemChanged);
			}
		}
		else
		{
			// Last-week tab: uses result_weekly, which OnWeeklyReturn reloaded with rankType set
			// to LASTWEEK; the expiry labels are left as they were.
			goWeeklyActive.SetActive(false);
			goHofActive.SetActive(false);
			goLastWeekActive.SetActive(true);
			labNoHof.gameObject.SetActive(false);

			if(result_weekly.data.myScore > 0)
			{
				labMyRanking.text = result_weekly.data.myRank.ToString();
				labMyScore.text = result_weekly.data.myScore.ToString();

				labMyRanking.gameObject.SetActive(true);
				labMyScore.gameObject.SetActive(true);
				localLabel[7].gameObject.SetActive(true);
				localLabel[10].gameObject.SetActive(false);
			}
			else
			{
				labMyRanking.gameObject.SetActive(false);
				labMyScore.gameObject.SetActive(false);
				localLabel[7].gameObject.SetActive(false);
				localLabel[10].gameObject.SetActive(true);
			}

			mDraggablePanel.RemoveAll();
			mDraggablePanel.ResetPosition();

			int iRank = 0;
			int totalCount = result_weekly.data.list.Count;
			int iScore = 0;
			int oldScore = -1;
			for(int i=0; i<totalCount; i++)
			{
				iScore = result_weekly.data.list[i].score;

				if(iScore != oldScore)
				{
					iRank = i+1;
				}
				result_weekly.data.list[i].ranking = iRank;
				oldScore = iScore;
			}

			mDraggablePanel.Init(totalCount, RankItemChanged);
		}

		// Closing is allowed only after a tab has been drawn.
		mbBlockDestroy = false;
	}

	/// <summary>
	/// Row callback from the draggable panel. The index points into the current tab's list, and the
	/// player's own rank is passed so the row can highlight itself.
	/// </summary>
	public void RankItemChanged(UIListItem item, int index)
	{
		ChanpionRankItem prefab = item.Target.GetComponent<ChanpionRankItem>();
		if(champsType == Champs_Type.Weekly || champsType == Champs_Type.LastWeek)
			prefab.SetInfo(result_weekly.data.list[index], result_weekly.data.myRank);
		else
			prefab.SetInfo(result_hof.data.list[index], result_hof.data.myRank);
	}

	public void OnClickButton(GameObject go)
	{
		switch(go.name)
		{
		// Each tab button sends a request only when that tab is not already open; the matching
		// reply handler then calls SetTab.
		case "3_Weekly_Deactive":
			if(champsType != Champs_Type.Weekly)
			{
				rankType = (int)eRANK_TYPE.WEEKLY;
				RF2UI_Control.instance().facebook_json.SetJsonData(7301,true, OnWeeklyReturn);				
			}
			break;
		case "3_HOF_Deactive":
			if(champsType != Champs_Type.Hof)
			{
				RF2UI_Control.instance().facebook_json.SetJsonData(7302, true, OnHOFReturn);
			}
			break;
		case "3_LastWeek_Deactive":
			if(champsType != Champs_Type.LastWeek)
			{
				rankType = (int)eRANK_TYPE.LASTWEEK;
				RF2UI_Control.instance().facebook_json.SetJsonData(7301,true, OnWeeklyReturn);	
			}
			break;
		case "10_xBtn_popup":
			ClosePopup();
			break;
		case "10_Info_btn":
			goInfo.SetActive(true);
			break;
		case "2_ok_btn":
			goInfo.SetActive(false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The popup is destroyed only when it is not blocked and both the popup and its panel are
	/// active; in every other case the call does nothing.
	/// </summary>
	public void ClosePopup()
	{
		if(mbBlockDestroy)
			return;

		if(this.gameObject.activeSelf && goChampionshipPanel.activeSelf)
		{
			StopAllCoroutines();
			NGUITools.Destroy(this.gameObject);
		}
	}
	/// <summary>
	/// Returns false when the popup is inactive, leaving the key unhandled; otherwise an open info
	/// overlay is closed first, and the popup itself only when no overlay is open.
	/// </summary>
	public bool CheckBackKey()
	{
		if(!this.gameObject.activeSelf)
			return false;

		if(goInfo.activeSelf)
			goInfo.SetActive(false);
		else
			ClosePopup();

		return true;
	}

	public void OnWeeklyReturn(string wwwdata)
	{
		if( result_weekly != null )
			result_weekly = null;

		// Every tab reads from this object after it is deserialized.
		result_weekly = JsonReader.Deserialize<Result_7301>(wwwdata);

		if(result_weekly.ret == 1)
		{
			mLEndWeekly = result_weekly.data.endTime;
			miWeekNumber = result_weekly.data.times;
			 
			// The last-week buttons are shown only when times is 2 or more.
			if(miWeekNumber > 1)
			{
				goLastWeekDeactive.SetActive(true);
				goLastWeekActive.SetActive(true);
			}
			else
			{
				goLastWeekDeactive.SetActive(false);
				goLastWeekActive.SetActive(false);
			}

			if(rankType == (int)eRANK_TYPE.WEEKLY)
				SetTab(Champs_Type.Weekly);
			else
				SetTab(Champs_Type.LastWeek);
		}
		else
		{
			// Clearing the flag first keeps ClosePopup from returning early because of the block.
			mbBlockDestroy = false;
			ClosePopup();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
	/// <summary>
	/// On success this switches to the hall-of-fame tab; on failure it does the same as a failed
	/// weekly reply.
	/// </summary>
	public void OnHOFReturn(string wwwdata)
	{
		if( result_hof != null )
			result_hof = null;

		result_hof = JsonReader.Deserialize<Result_7302>(wwwdata);

		if(result_hof.ret == 1)
		{
			SetTab(Champs_Type.Hof);
		}
		else
		{
			mbBlockDestroy = false;
			ClosePopup();
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(32, RF2UI_Popup_Control.PopupType.PB_OK);
		}
	}
}// end of class
