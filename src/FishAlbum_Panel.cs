/*
 * Drives the fish album screen. It has a scrolling list of AlbumItem rows and a detail view for
 * the selected fish with grade, best weight, habitats, mission progress and a reward button. It
 * also shows a 3D model of the fish and a ranking section. InitFishAlbum builds the list and
 * selects the first fish. SelectItem refreshes the details, loads the model and requests that
 * fish's ranking, and SetFishRankInfo later shows the ranking and the player's place. Quest counts
 * are read from Player's AlbumQuestInfo. The static Instance exposes the open panel and is cleared
 * on destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FishAlbum_Panel : MonoBehaviour
{
	public UILabel labFishName;
	public UILabel labPageValue;
	public UILabel labMission;
	public UISprite btnReward;
	public GameObject[] goRewardIcons;	// 젬, 골드, 현물
	public UILabel labRewardValue;
	
	public UILabel labBestTxt;
	public UILabel labGradeTxt;
	public UILabel labWeightTxt;
	public UILabel labWeightValue;
	public UILabel labHabitatTxt;
	public UILabel[] labHabitatValue;	// 바다, 강
	
	public UILabel labListTxt;
	
	public UISprite sprGrade;
	public GameObject goRareIcon;
	public GameObject goBigIcon;
	
	public GameObject FishPoint;
	
	private static FishAlbum_Panel instance;
	public static FishAlbum_Panel Instance { get { return instance; } }
	
	private string strMission;	// 임무 수행 횟수 : (##/@@)
	
	private int m_iCurrentIndex;
	private int m_iCurrentFishID;
	
	private Transform trf_FishAlbum;
	public UIDraggablePanel2 mScrollView;
	#region Contents Ranking
	public GameObject goRanking;
	public GameObject goMyRanking;
	public UILabel labRankingTxt;
	public UILabel labMyRanking;
	
	private string strMyRanking;
	private int m_iMyRanking;
	private List<Result_6006.Result_6006_Data> rank_list;

	[HideInInspector]
	public AlbumRankPopup rankingPopupScript;
	#endregion
	
	private void Awake() {
		labBestTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(8);
		labGradeTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(5);
		labWeightTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(6);
		labHabitatTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(10);
		labListTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(11);
		labRankingTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(4);

		strMission = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(12);
		strMyRanking = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7) + " " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2);
		instance = this;
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void InitFishAlbum()
	{
		int fishTotal = GlobalData.Instance().fishObjectList2.Length;
		Player mPlayer = Player.Instance();
		
		// Setting -1 here keeps SelectItem(0) below from returning early. Rows built before that
		// call show no selection.
		m_iCurrentIndex = -1;
		AlbumQuestData qData;
		int cCount = 0; 
		int gCount = 0; 
		mScrollView.Init(fishTotal, (item, index) => {
			AlbumItem albumItem = item.Target.GetComponent<AlbumItem>();
			
			RawFishData fd = GlobalData.Instance().GetFishDataFromIndex(index);
			// getQuestDataFromID returns null for an unknown ID, so every listed fish is expected
			// to have a quest entry.
			qData = mPlayer.AlbumQuestInfo.getQuestDataFromID(fd.id);
			cCount = qData.f_count;
			gCount = qData.fGoal;
			albumItem.ChangeInfo(index, fd, cCount, gCount, GetComponent<FishAlbum_Panel>(), m_iCurrentIndex);
		});
		
		SelectItem(0);
	}
	
	/// <summary>
	/// The "##" and "@@" placeholders in strMission are replaced by the counts, so "##/@@" with 3
	/// and 10 becomes "3/10". The reward button is white and clickable only once the catch count
	/// reaches the goal. Below that it is grey with its collider off. rewardId picks which
	/// goRewardIcons entry shows, and an id outside the array hides them all.
	/// </summary>
	public void SetMissionInfo(int rewardId, int rewardValue, int catchCount, int missionCount)
	{		
		string txt = strMission.Replace("##", catchCount.ToString());
		txt = txt.Replace("@@", missionCount.ToString());
		labMission.text = txt;
		
		if(catchCount >= missionCount) {
			btnReward.color = Color.white;
			btnReward.GetComponent<UIButtonColor>().defaultColor = Color.white;
			btnReward.GetComponent<Collider>().enabled = true;
		} else {
			btnReward.color = Color.gray;
			btnReward.GetComponent<UIButtonColor>().defaultColor = Color.gray;
			btnReward.GetComponent<Collider>().enabled = false;
		}
		
		for(int i = 0; i < goRewardIcons.Length; ++i) {
			if(i == rewardId) {
				goRewardIcons[i].SetActive(true);
			} else {
				goRewardIcons[i].SetActive(false);
			}
		}
		
		labRewardValue.text = rewardValue.ToString();
	}
	
	public void SelectItem(int index)
	{
		// Picking the current fish again does nothing. Otherwise every child row is told the new
		// index, then the details are rebuilt.
		if (m_iCurrentIndex == index)
			return;

		int listChildCount = mScrollView.transform.childCount;
		for (int i = 0; i < listChildCount; ++i)
		{
			mScrollView.transform.GetChild(i).GetComponent<AlbumItem>().SelectedItem(index);
		}
		
		goBigIcon.SetActive(false);
		goRareIcon.SetActive(false);
		
		m_iCurrentIndex = index;
		RawFishData fData;
		fData = GlobalData.Instance().GetFishDataFromIndex(m_iCurrentIndex);

		float bestWeight = 0;	// 해당 물고기 최고 기록
		string rfName = "FS_";

		string fname_DB;
		int gradeDB;
		bestWeight = Player.Instance().GetBestFishSize(fData.index);

		m_iCurrentFishID = fData.id;
		AlbumQuestData qData = Player.Instance().AlbumQuestInfo.getQuestDataFromID(fData.id);
		int catchCount = qData.f_count;
		int missionCount = qData.fGoal;
		// The grade icon appears only for fish caught at least once. The grade comes from the best
		// weight compared with the fish's base size and level.
		if(catchCount > 0) {
			fname_DB = fData.Fishname;
			gradeDB = GlobalData.Instance().GetGrade(bestWeight, fData.baseSize, fData.level);
			sprGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(gradeDB);
			sprGrade.gameObject.SetActive(true);
		} else {
			fname_DB = fData.Fishname;
			gradeDB = -1;
			sprGrade.gameObject.SetActive(false);
		}
		
		// The ranking section is hidden here, and SetFishRankInfo is what shows it again.
		goRanking.SetActive(false);
		RF2UI_Control.instance().SendFishAlbumRank(fData.id, bestWeight);
		
		labFishName.text = fname_DB;
		labWeightValue.text = string.Format("{0:f2} " + RF2UI_Control.instance().m_SourceTextData.GetLbs(), RF2UI_Control.instance().GetWeightValue(bestWeight));
		labPageValue.text = (m_iCurrentIndex + 1).ToString() + "/" + GlobalData.Instance().fishObjectList2.Length.ToString(); 
		
		if(RF2UI_Control.instance().IsRareFish(fData.id)) {
			goRareIcon.GetComponent<UISprite>().spriteName = "con_rare"; 
			goRareIcon.SetActive(true);
		}

		SetMissionInfo(qData.rewardId, qData.rewardValue, catchCount, missionCount);
		
		string[] habitats = GlobalData.Instance().GetFishAppearPlaces(fData);
		labHabitatValue[0].text = habitats[0];
		labHabitatValue[1].text = habitats[1];
		
			// The previous model is destroyed before the next is loaded, and any exception from
			// Destroy is swallowed.
			if(trf_FishAlbum != null) {
				try {
					Destroy(trf_FishAlbum.gameObject);
					trf_FishAlbum = null;
				} catch {}
			}
			
			rfName += fData.id.ToString("000");
			RawFishData fd3 = GlobalData.Instance().GetFishLoadPathFromID(fData.id);
			trf_FishAlbum = AssetBundleMgr.LoadABPrefab ( "Assets/AB_Prefab/Fish_prefab/", fd3.prefabPath ).transform;
			trf_FishAlbum.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;

			// The model goes under FishPoint's first grandchild, with the position, rotation and
			// scale stored for that fish.
			trf_FishAlbum.parent = FishPoint.transform.GetChild(0).GetChild(0);
			trf_FishAlbum.localPosition = fd3.fishAlbumPosition;
			trf_FishAlbum.localEulerAngles = fd3.fishAlbumRotation;
			trf_FishAlbum.localScale = fd3.fishAlbumScale;
			trf_FishAlbum.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
			trf_FishAlbum.gameObject.SetActive(true);

			// Caught fish use material type 0 and uncaught fish use type 2.
			if(catchCount > 0) {
				trf_FishAlbum.gameObject.GetComponent<FishMaterial>().SetMatrialType(0);
			} else {
				trf_FishAlbum.gameObject.GetComponent<FishMaterial>().SetMatrialType(2);
			}
		StartCoroutine(ChangeLayer());
	}
	
	/// <summary>
	/// Waits until the end of the frame, then moves the model and all its descendants to the "Item"
	/// layer.
	/// </summary>
	IEnumerator ChangeLayer()
	{
		yield return new WaitForEndOfFrame();
		SetLayerRecursively(trf_FishAlbum.gameObject, LayerMask.NameToLayer("Item"));	
	}
	
	/// <summary>
	/// Walks the hierarchy depth-first so every descendant gets the same layer, skipping null
	/// children.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}
		
		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
	
	public void GetReward(int fID, int rewardItemIndex)
	{
		AlbumQuestData qData = Player.Instance().AlbumQuestInfo.getQuestDataFromID(fID);
		int catchCount = qData.f_count;
		int missionCount = qData.fGoal;
		// The detail mission view is refreshed only when the rewarded row is the selected one. The
		// counts are then sent to every row, and AlbumItem.GerReward ignores rows whose index
		// differs.
		if(rewardItemIndex == m_iCurrentIndex) {
			SetMissionInfo(qData.rewardId, qData.rewardValue, catchCount, missionCount);
		}
		
		int listChildCount = mScrollView.transform.childCount;
		for (int i = 0; i < listChildCount; ++i)
		{
			mScrollView.transform.GetChild(i).GetComponent<AlbumItem>().GerReward(rewardItemIndex, catchCount, missionCount, m_iCurrentIndex);
		}
	}
	
	public void OnClickClose()
	{
		RF2UI_Control.instance().CheckBackKeyFishAlbum();
	}
	
	public void OnClickReward() {
		RF2UI_Control.instance().facebook_json.SendDoneAlbumQuest(m_iCurrentFishID, m_iCurrentIndex);
	}

	#region Contents Ranking Page
	public void OnClickRanking()
	{
		// The popup is placed under the shared popup root and given m_iMyRanking as found by the
		// last SetFishRankInfo.
		GameObject new_RankingPopup = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Popup2/","AlbumRank" );
		new_RankingPopup.transform.parent = RF2UI_Control.instance().UI_Root_prefab_Popup.transform;
		new_RankingPopup.transform.localPosition = Vector3.zero;
		new_RankingPopup.transform.localScale = Vector3.one;

		rankingPopupScript = new_RankingPopup.GetComponent<AlbumRankPopup>();
		rankingPopupScript.ShowRanking(m_iMyRanking);
	}

	public void SetFishRankInfo()
	{
		if(RF2UI_Control.instance().AlbumRankingList == null) return;
		
		string mynick = GameMain.Instance().NICKNAME;
		// Finds the player by comparing the nickname with each entry's firstname. The first match
		// wins, and the result is -1 when no entry matches.
		int findIndex = RF2UI_Control.instance().AlbumRankingList.FindIndex(x=>x.firstname.Equals(mynick));
		
		m_iMyRanking = findIndex;

		// Stopping all coroutines cancels a pending ChangeLayer, so the layer is applied here
		// directly instead.
		StopAllCoroutines();
		if (trf_FishAlbum != null)
			SetLayerRecursively(trf_FishAlbum.gameObject, LayerMask.NameToLayer("Item"));

		goRanking.SetActive(true);
		
		if(m_iMyRanking >= 0) {
			goMyRanking.SetActive(true);
			// The "@" is replaced by the 1-based rank, so index 2 shows 3.
			labMyRanking.text = strMyRanking.Replace("@", (m_iMyRanking + 1).ToString());
		} else {
			goMyRanking.SetActive(false);
		}
	}
	#endregion
	
	public void CheckIsExistComplete()
	{
        Player tmpPlayer = Player.Instance();
		
		int dataCnt = tmpPlayer.AlbumQuestInfo.QuestList.Count;
		int goalCnt = 0;
		int cataCnt = 0;
		bool isPossibleComplete = false;
		
		// Stops at the first quest whose catch count has reached its goal. The result switches the
		// album quest dot on or off.
		for(int i = 0; i < dataCnt; ++i) {
			goalCnt = tmpPlayer.AlbumQuestInfo.QuestList[i].fGoal;
			cataCnt = tmpPlayer.AlbumQuestInfo.QuestList[i].f_count;
			if(cataCnt >= goalCnt) {
				isPossibleComplete = true;
				break;
			}
		}
		
		RF2UI_Control.instance().facebook_json.mFriendEvent.SetAlbumQuestDot(isPossibleComplete);
	}
}
