/*
 * Shows the contest window from the list TournamentDataMgr last received, so a successful
 * RequestTournamentList must come before ShowTournament, which dereferences
 * mTournamentResultData.data.list. ShowTournament fills one scroll row per contest, then shows the
 * current contest with either a fish model or a map name. While the window is open, Update
 * refreshes the countdown every frame. Go hands off to TournamentDataMgr.GoTournament, which
 * closes this window through QuitTournamentMgr. Closing removes the model, clears the picked row
 * and restores the buttons of the scene underneath.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The contest window (RF2UI_Control.Root_grp[13]): today's contests as TournamentResultItem rows,
/// the player's contest with its target fish model, and the buttons to enter or close.
/// </summary>
public class TournamentMgr : MonoBehaviour
{
	public UILabel labTitle;
	public UILabel labResultTxt;
	public UILabel labGoTxt;
	public UILabel labContestKind;
	public UILabel labTargetName;
	public UILabel labRemainTime;
	public GameObject goBtnGo;
	public Transform fishPoint;
	public UIDraggablePanel2 mScrollView;

	public void ChangeLang_Tournament()
	{
		UI_SystemFont font = RF2UI_Control.instance().m_UI_SystemFont;
		labTitle.text = font.GetLocalString(31);
		labResultTxt.text = font.GetLang_Tournament(1);
		labGoTxt.text = font.GetLocalString(1);
	}

	void Update()
	{
		if (RF2UI_Control.instance().Root_grp[13].activeSelf)
			labRemainTime.text = RF2UI_Control.instance().mTournamentDataMgr.GetRemainTimeString();
	}

	/// <summary>
	/// Opens the window on the list TournamentDataMgr received last.
	/// </summary>
	public void ShowTournament()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		TournamentDataMgr dataMgr = ui.mTournamentDataMgr;
		// The row callback captures this list, so rows filled later by the scroll view read the
		// list that was current when the window opened.
		List<TournamentData> list = dataMgr.mTournamentResultData.data.list;

		ui.SetOffBackground();
		ui.Root_grp[13].SetActive(true);
		ChangeLang_Tournament();

		// The row template is loaded on the first opening and kept on the scroll view after that.
		if (mScrollView.TemplatePrefab == null)
			mScrollView.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "TournamentResultItem");
		mScrollView.Init(list.Count,
			(UIListItem item, int index) =>
			{
				TournamentData t = list[index];
				item.Target.GetComponent<TournamentResultItem>().SetInfo(index, t.tType, t.tFish, t.tMap, HHMMToString(t.tStTime), HHMMToString(t.tEndTime));
			});
		mScrollView.ResetPosition();

		// tMap 0 means the player has no contest today; GetTournamentStatus reports that as Ready.
		TournamentData my = dataMgr.CurrentTournament;
		GotchaResultUI.ClearChild(fishPoint);
		if (my.tMap == 0)
		{
			labContestKind.text = ui.m_UI_SystemFont.GetLocalString(9);
			labTargetName.text = string.Empty;
			goBtnGo.SetActive(false);
			return;
		}

		// The label key is offset by 2, so tKind 1 shows local string 3.
		labContestKind.text = ui.m_UI_SystemFont.GetLocalString(2 + my.tKind);
		// Types 1 and 3 target one fish, shown as a model; 2 and 4 count every fish of the map.
		if (my.tType == 1 || my.tType == 3)
		{
			labTargetName.text = GlobalData.Instance().GetFishLoadPathFromID(my.tFish).Fishname;
			StartCoroutine(MakeTargetFish(my.tFish));
		}
		else
		{
			labTargetName.text = ui.m_SourceTextData.Get_MapNameOrg(my.tMap);
		}
		// The Go button is set only when the window opens; Update does not refresh it when the
		// time window starts or ends.
		goBtnGo.SetActive(dataMgr.GetTournamentStatus() == TOURNAMENT_STATUS.Open);
	}

	IEnumerator MakeTargetFish(int fishID)
	{
		yield return new WaitForEndOfFrame();

		RawFishData fish = GlobalData.Instance().GetFishLoadPathFromID(fishID);
		Transform trFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fish.prefabPath).transform;
		// With gravity off, the model stays at its album position instead of falling.
		trFish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
		trFish.parent = fishPoint;
		trFish.localPosition = fish.fishAlbumPosition;
		trFish.localEulerAngles = fish.fishAlbumRotation;
		trFish.localScale = fish.fishAlbumScale;
		GlobalData.Instance().SetLayerRecursively(trFish.gameObject, fishPoint.gameObject.layer);
		trFish.gameObject.SetActive(true);
	}

	static string HHMMToString(int hhmm)
	{
		// For example, 930 becomes "09:30" and 1800 becomes "18:00".
		return string.Format("{0:00}:{1:00}", hhmm / 100, hhmm % 100);
	}

	/// <summary>
	/// Hides the fish model while another window (recharge, player info) covers this one.
	/// </summary>
	public void ViewTargetFish(bool isView)
	{
		fishPoint.gameObject.SetActive(isView);
	}

	public void QuitTournamentMgr()
	{
		RF2UI_Control ui = RF2UI_Control.instance();
		GotchaResultUI.ClearChild(fishPoint);
		fishPoint.gameObject.SetActive(true);
		// -1 clears the picked row, so CurrentTournament falls back to the player's own contest.
		ui.mTournamentDataMgr.SetCurrentTournamentResult(-1);
		ui.Root_grp[13].SetActive(false);

		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.MapSelect)
			ui.showMapSelectButton();
		else if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
			ui.showBattleMapButton();
	}

	public void OnClickBtn(GameObject go)
	{
		// Buttons are told apart by GameObject name; any other name does nothing.
		switch (go.name)
		{
			case "10_BTN_go":
				RF2UI_Control.instance().mTournamentDataMgr.GoTournament();
				break;
			case "10_BTN_close":
				QuitTournamentMgr();
				break;
		}
	}
}
