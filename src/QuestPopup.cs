/*
 * Popup that, in the code here, shows only tournament details. ShowTournament reads the current
 * tournament and displays either a target fish, loaded a moment later by makeFish, or a target
 * map. Closing it clears the fish model. In battle, closing also restores the equipment window and
 * shows any tournament energy reward once. CheckViewQuest shows the popup at most once until
 * ResetShowQuest clears its flag.
 */
using UnityEngine;
using System.Collections;

public class QuestPopup : MonoBehaviour {
	
	public GameObject goQuestGrp;
	
	public GameObject goTournamentGrp;
	
	public GameObject goFishArea;
	public GameObject goMapArea; 
	
	public UILabel labTargetMap;
	public UISprite sprMap;
	public GameObject goBgMainQuest;
	public GameObject goBgSubQuest;
	public GameObject goBtnOk;
	public GameObject goBtnGo;
	public GameObject goBtnDone;
	public UILabel labMainQuestTxt;
	public UILabel labSubQuestTxt;
	public GameObject goRewarGrp;
	public GameObject goAllClearReward;
	
	public UILabel labQuestDesc;
	public GameObject[] goRewardIcons;
	public UILabel labRewardCount;
	
	public UILabel labTournamentTitle;
	public UILabel labTargetFishName; 
	public UISprite sprIcon;
	public Transform fishPoint;
	
	private bool m_bIsShowMainQuest;
	
	private int m_iMapIndex;
	private int m_iMapMode;
	
	/// <summary>
	/// Set by CheckViewQuest and cleared only by ResetShowQuest.
	/// </summary>
	private bool m_bIsShowQuest = false;
	
	private int WaitMapIndex;
	private int WaitMapMode;
	
	public void ShowTournament()
	{
		TournamentData tData = RF2UI_Control.instance().mTournamentDataMgr.CurrentTournament;
		int targetFishID 	= tData.tFish;
		int tourType 	 	= tData.tType;
		int TourMap		 	= tData.tMap;
		
		RawFishData tempfish = GlobalData.Instance().GetFishLoadPathFromID(targetFishID);
		
		GotchaResultUI.ClearChild(fishPoint);
		goBtnGo.SetActive(false);
		goBtnOk.SetActive(true);
		goBtnDone.SetActive(false);
		goQuestGrp.SetActive(false);
		goTournamentGrp.SetActive(true);
		
		gameObject.SetActive(true);
		
		m_bIsShowMainQuest = false;
				
		// Types 1 and 2 use one icon and types 3 and 4 the other. Any other type leaves the icon
		// and title as they were.
		if(tourType == 1)
		{
			sprIcon.spriteName = "contest_ico_contm";
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(5);
		}
		else if(tourType == 2)
		{
			sprIcon.spriteName = "contest_ico_contm";
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString (15);
		}
		else if(tourType == 3)
		{
			sprIcon.spriteName = "contest_ico_contb";
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(6);
			
		}
		else if(tourType == 4)
		{
			sprIcon.spriteName = "contest_ico_contb";
			labTournamentTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString (16);
		}
		
		// Types 1 and 3 target a fish. Every other type, including unknown ones, shows the
		// tournament map instead.
		if(tourType == 1 || tourType == 3)
		{
			goMapArea.SetActive(false);
			goFishArea.SetActive(true);
			labTargetFishName.text = tempfish.Fishname;
			StartCoroutine(makeFish(targetFishID));			
		}
		else
		{
			goFishArea.SetActive(false);
			goMapArea.SetActive(true);
			
			labTargetMap.text = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(TourMap);
			sprMap.spriteName = "stage_"+TourMap;
		}	
	}
	
	/// <summary>
	/// Waits for the end of the frame plus 0.1 s before loading. The fish is then parented under
	/// fishPoint with its album position, rotation and scale, and moved onto fishPoint's layer.
	/// </summary>
	IEnumerator makeFish(int fishID)
	{
		yield return new WaitForEndOfFrame();		
		yield return new WaitForSeconds(0.1f);
		
		RawFishData tempFish = GlobalData.Instance().GetFishLoadPathFromID(fishID);
		Transform trf_TargetFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", tempFish.prefabPath).transform;
		
		// Gravity is turned off on the first child so the model stays where it is placed.
		trf_TargetFish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;

		trf_TargetFish.parent 			= fishPoint;
		trf_TargetFish.localPosition 	= tempFish.fishAlbumPosition;
		trf_TargetFish.localEulerAngles = tempFish.fishAlbumRotation;
		trf_TargetFish.localScale 		= tempFish.fishAlbumScale;
		GlobalData.Instance().SetLayerRecursively(trf_TargetFish.gameObject, fishPoint.gameObject.layer);
		trf_TargetFish.gameObject.SetActive(true);
	}
	
	public void ClosePoupup()
	{
		GotchaResultUI.ClearChild(fishPoint);
		gameObject.SetActive(false);
		if(GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			if(!RF2UI_Control.instance().NoUIBattle)
			{
				if(!BattleUI.Instance().EquipmentWindow_grp.gameObject.activeSelf)
				{
					BattleUI.Instance().EquipmentWindow_grp.gameObject.SetActive(true);
				}
				BattleUI.Instance().EquipmentWindow_grp.ChangeData();
			}
			
			if(RF2UI_Control.instance().m_bIsTournament && RF2UI_Control.instance().m_iGetEnergyTournament > 0)
			{
				RF2UI_Control.instance().popup_control.SetRewardPopupIcon(7);
				RF2UI_Control.instance().popup_control.SetRewardPopup_Value(RF2UI_Control.instance().m_iGetEnergyTournament.ToString());
				RF2UI_Control.instance().popup_control.ShowRewardPopup(true);
				// Reset to 0 so the energy reward popup appears only once.
				RF2UI_Control.instance().m_iGetEnergyTournament = 0;
			}
		}
	}
	
	public void OnClickClose()
	{
		ClosePoupup();
	}
	
	public void OnClickOK()
	{
		ClosePoupup();
	}
	
	/// <summary>
	/// Returns true when the open popup consumed the back key by closing.
	/// </summary>
	public bool CheckBackKey()
	{
		if(gameObject.activeSelf)
		{			
			ClosePoupup();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only the first call after a reset can open the tournament view and report daily mission
	/// event 4. Every call returns true.
	/// </summary>
	public bool CheckViewQuest()
	{
		if(m_bIsShowQuest)
		{
			return true;
		}
		
		if(RF2UI_Control.instance().m_bIsTournament)
		{
			ShowTournament();
			RF2UI_Control.instance().mDailyMissionEvent.CheckDailyMission(4);
		}
		
		m_bIsShowQuest = true;
		
		return true;
		
	}	
	
	public void ResetShowQuest()
	{
		m_bIsShowQuest = false;
	}
}
