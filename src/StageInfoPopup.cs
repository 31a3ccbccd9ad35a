/*
 * A popup for one main-quest stage with two faces. The info face shows the stage, stars, target
 * text, map, reward, buttons and a 3D fish model. The result face is drawn by QuestResult.
 * ShowQuest and ShowResult set mQuestView; SetInfo fills the data and runs the setters in order.
 * mQuestView then decides which buttons appear and what closing does. The next-star and next-stage
 * handlers either restart a quest inside battle or send the player to the stage map.
 */
using UnityEngine;
using System.Collections;

public class StageInfoPopup : MonoBehaviour
{
	public enum QuestView
	{
		NONE,
		Info,
		Result,
		Descript
	}
	
	public GameObject goQuestInfo;

	public QuestResult questResult;

	public UILabel labStageNum;
	public GameObject goStarGrp;
	public GameObject[] goStartBg;
	public GameObject[] goStar;
	public UILabel labTarget;

	public UILabel labFishName;
	public UISprite sprTargetGrade;
	public GameObject goRareIcon;

	public GameObject[] goRewardIcons;
	public UILabel labRewardCount;
	public UILabel labMapName;
	public UISprite sprMapImg;

	public GameObject goRewardItem;
	public GameObject goRewardMap;
	public GameObject goRewardCompleted;

	public GameObject goBtnGo;
	public GameObject goBtnDone;
	public GameObject goBtnCompleted;
	public GameObject goBtnClose;

	public GameObject FishPoint;

	public Transform trNextStage;
	public Transform trNextStar;

	private QuestData mQuestData;
	private int mQuestNum;
	private int mStarCount;
	private int m_iMapNum;
	private int fishID;
	private int targetFishGrade;

	private QuestView mQuestView;
	
	public void ShowQuest(int stageNum, bool bIsDescript)
	{
		if (!bIsDescript)
		{
			mQuestView = QuestView.Info;
		}
		else
		{
			mQuestView = QuestView.Descript;
			
			// GoNextStar and GoNextStage set IsShowDesc before going to the stage map. Showing the
			// description here consumes it.
			if (RF2UI_Control.instance().mainQuest_Mamanger.IsShowDesc)
			{
				RF2UI_Control.instance().mainQuest_Mamanger.IsShowDesc = false;
			}
		}
		
		SetInfo(stageNum);
	}
	
	public void SetInfo(int stageNum)
	{
		// stageNum is zero-based; quest IDs start at 1001.
		mQuestData = RF2UI_Control.instance().mainQuest_Mamanger.GetQuestData(stageNum + 1001);
		
		m_iMapNum = mQuestData.mapNum;
		fishID = mQuestData.f_id;

		mQuestNum = stageNum;
		mStarCount = mQuestData.endCount;
		targetFishGrade = mQuestData.f_grade;

		SetStageInfo();
		SetMapInfo();
		SetReward();
		SetFishInfo();
		
		goQuestInfo.SetActive(true);
		questResult.gameObject.SetActive(false);
		// The object must be active before StartCoroutine, because Unity cannot start a coroutine
		// on an inactive GameObject.
		gameObject.SetActive(true);
		
		StartCoroutine(makeFish(fishID));
	}

	private void SetStageInfo()
	{
		labStageNum.text = (mQuestNum + 1).ToString();
		// Only qType 1 shows stars: goStar[i] is lit for i < endCount, so endCount 2 lights the
		// first two. Without stars, the target label moves further left.
		if (mQuestData.qType == 1)
		{
			goStarGrp.SetActive(true);
			for (int i = 0; i < goStar.Length; i++)
			{
				goStar[i].SetActive(i < mStarCount);
			}
			labTarget.transform.localPosition = new Vector3(-106.0f, 10.0f, 0.0f);
		}
		else
		{
			goStarGrp.SetActive(false);
			labTarget.transform.localPosition = new Vector3(-296.0f, 10.0f, 0.0f);
		}
		
		
		string tempDesc = RF2UI_Control.instance().m_UI_SystemFont.GetMainQuestDesc(mQuestData.questID);
		// Each "##" in the description is replaced by goalCount.
		labTarget.text = tempDesc.Replace("##", mQuestData.goalCount.ToString());
	}
	
	private void SetMapInfo()
	{
		// Map 4, for example, uses the sprite "stage_4".
		sprMapImg.spriteName = "stage_" + m_iMapNum;
		labMapName.text = RF2UI_Control.instance().m_SourceTextData.Get_MapName(m_iMapNum);
		
		// The description view shows only Close. Otherwise the button is Completed if IsCompleted,
		// Done if questCount has reached goalCount, and Go if not.
		if (mQuestView == QuestView.Descript)
		{
			goBtnClose.SetActive(true);
			goBtnCompleted.SetActive(false);
			goBtnDone.SetActive(false);
			goBtnGo.SetActive(false);
		}
		else
		{
			goBtnClose.SetActive(false);
			
			bool bIsCompleted = IsCompleted();
			if (bIsCompleted)
			{
				goBtnCompleted.SetActive(true);
				goBtnDone.SetActive(false);
				goBtnGo.SetActive(false);
			}
			else
			{
				goBtnCompleted.SetActive(false);
				if (mQuestData.questCount >= mQuestData.goalCount)
				{
					goBtnDone.SetActive(true);
					// Re-enables the Done collider, which OnClickBTN turns off after sending.
					goBtnDone.GetComponent<Collider>().enabled = true;
					goBtnGo.SetActive(false);
				}
				else
				{
					goBtnGo.SetActive(true);
					goBtnDone.SetActive(false);
				}
			}
		}

		
	}

	private bool IsCompleted()
	{
		bool bIsCompleted = false;
		// qType 1 completes at three or more ends and qType 3 at one or more. Other types never
		// count as completed here.
		if ((mQuestData.qType == 1 && mQuestData.endCount >= 3) || (mQuestData.qType == 3 && mQuestData.endCount >= 1))
		{
			bIsCompleted = true;
		}
		
		return bIsCompleted;
	}
	
	private void SetReward()
	{
		bool bIsCompleted = IsCompleted();
		
		if (bIsCompleted)
		{
			goRewardCompleted.SetActive(true);
			goRewardItem.SetActive(false);
			goRewardMap.SetActive(false);
		}
		else
		{
			goRewardCompleted.SetActive(false);
			
			int itemType = mQuestData.rewardID;
			int count = mQuestData.rewardCount;
			
			// A rewardID from 0 to 3 lights the icon at that array index, with the count shown.
			// Reward 7 shows the map reward group.
			if (itemType <= 3)
			{
				for (int i = 0; i < goRewardIcons.Length; i++ )
				{
					if (i == itemType)
					{
						goRewardIcons[i].SetActive(true);
					}
					else
					{
						goRewardIcons[i].SetActive(false);
					}
				}
				
				labRewardCount.text = count.ToString();
				goRewardItem.SetActive(true);
				goRewardMap.SetActive(false);
			}
			else if (itemType == 7)
			{
				goRewardItem.SetActive(false);
				goRewardMap.SetActive(true);
			}
		}
	}

	private void SetFishInfo()
	{
		labFishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName(fishID);
		sprTargetGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(targetFishGrade);

		goRareIcon.SetActive(RF2UI_Control.instance().IsRareFish(fishID));
	}

	public void OnfinishOpen()
	{

	}

	IEnumerator makeFish(int fishID)
	{
		yield return new WaitForSeconds(0.1f);

		RawFishData tempFish = GlobalData.Instance().GetFishLoadPathFromID(fishID);
		// Loads the fish prefab from the asset bundle by the path in the fish data. It then
		// parents the model at FishPoint, turns off gravity on child 0's Rigidbody, and applies
		// the album rotation and scale.
		Transform trf_TargetFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", tempFish.prefabPath).transform;

		{
			trf_TargetFish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
			trf_TargetFish.parent = FishPoint.transform;
			trf_TargetFish.localPosition = Vector3.zero;
			trf_TargetFish.localEulerAngles = tempFish.fishAlbumRotation;
			trf_TargetFish.localScale = tempFish.fishAlbumScale;
		}

		// Moves the model and all its children to the "Item" layer.
		GlobalData.Instance().SetLayerRecursively(trf_TargetFish.gameObject, LayerMask.NameToLayer("Item"));
		trf_TargetFish.gameObject.SetActive(true);
	}

	public void ClosePoupup()
	{
		// The result view resets the manager's result. The info view instead clears the fish model
		// from FishPoint.
		if (mQuestView == QuestView.Result)
		{
			RF2UI_Control.instance().mainQuest_Mamanger.ResetResult();
			questResult.gameObject.SetActive(false);
		}
		else
		{
			GotchaResultUI.ClearChild(FishPoint.transform);
			goQuestInfo.SetActive(false);
		}

		gameObject.SetActive(false);
	}

	public bool CheckBackKey()
	{
		// Returns true when the popup was open and has been closed, so the caller knows the back
		// key was used.
		if (gameObject.activeSelf)
		{
			OnClickClose();
			return true;
		}

		return false;
	}
	
	public void OnClickClose()
	{
		ClosePoupup();

		// ClosePoupup leaves mQuestView unchanged, so this still sees the Result view. Closing a
		// result during battle ends the quest and leaves the battle.
		if (mQuestView == QuestView.Result && GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			RF2UI_Control.instance().mainQuest_Mamanger.EndQuest();
			BattleUI.Instance().BattleUI_BackBTN();
		}
	}

	public void OnClickBTN(GameObject go)
	{
		switch (go.name) 
		{
		case "15_Enter_btn":
			ClosePoupup();
			RF2UI_Control.instance().GoStageMap(mQuestData.questID, mQuestData.mapNum);
			break;
			
		case "15_Done_btn":
			RF2UI_Control.instance().mainQuest_Mamanger.SendQuestDone(mQuestData.questID);
			// Blocks repeat sends. FailQuestDone or the next SetMapInfo turns the collider back
			// on.
			goBtnDone.GetComponent<Collider>().enabled = false;
			break;
			
		case "15_Close_btn":
			ClosePoupup();
			break;
		}
	}

	public void FailQuestDone()
	{
		ClosePoupup();
		goBtnDone.GetComponent<Collider>().enabled = true;
	}

	public void ShowResult(int questID)
	{
		GotchaResultUI.ClearChild(FishPoint.transform);

		questResult.SetInfo(questID);

		goQuestInfo.SetActive(false);
		questResult.gameObject.SetActive(true);
		gameObject.SetActive(true);

		mQuestView = QuestView.Result;
		
		// The road points and message count are refreshed only when SelectMapPanel exists.
		if (SelectMapPanel.Instance() != null)
		{
			SelectMapPanel.Instance().UpdateRoadPoint();
			RF2UI_Control.instance().facebook_json.CheckMessageCount();
		}
	}

	public void OnClickResult(GameObject go)
	{
		switch(go.name)
		{
		case "21_NextStar_btn" :
			GoNextStar();
			break;
		case "15_NextStage_btn" :
			GoNextStage();
			break;
		case "15_Close_btn" :
			OnClickClose();
			break;
		}
	}

	/// <summary>
	/// Replays the same quest. In battle, it restarts the quest and reopens the description;
	/// questID - 1001 turns the ID back into the stage index.
	/// </summary>
	public void GoNextStar()
	{
		ClosePoupup();


		RF2UI_Control.instance().popup_control.bRankUpBlock = true;
		
		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			RF2UI_Control.instance().mainQuest_Mamanger.StartQuest(mQuestData.questID);
			ShowQuest(mQuestData.questID - 1001, true);

            BattleUI.Instance().SetQuestInfo();
		}
		else
		{
			RF2UI_Control.instance().mainQuest_Mamanger.IsShowDesc = true;
			RF2UI_Control.instance().GoStageMap(mQuestData.questID, mQuestData.mapNum);
		}
	}

	public void GoNextStage()
	{
		ClosePoupup();

		RF2UI_Control.instance().popup_control.bRankUpBlock = true;
		
		QuestData nextQuestData = RF2UI_Control.instance().mainQuest_Mamanger.GetNextQuestData(mQuestData.questID);

		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			RF2UI_Control.instance().popup_control.bRankUpBlock = true;

			// If the next quest is on the same map, it starts in the current battle. Otherwise the
			// battle map is marked as changing and the player goes through the stage map.
			if (mQuestData.mapNum == nextQuestData.mapNum)
			{
				RF2UI_Control.instance().mainQuest_Mamanger.StartQuest(nextQuestData.questID);
				ShowQuest(nextQuestData.questID - 1001, true);

                BattleUI.Instance().SetQuestInfo();
			}
			else
			{
				GameMain.Instance().IsChagneBattleMap = true;
				RF2UI_Control.instance().mainQuest_Mamanger.IsShowDesc = true;
				RF2UI_Control.instance().GoStageMap(nextQuestData.questID, nextQuestData.mapNum);
			}
		}
		else
		{
			RF2UI_Control.instance().mainQuest_Mamanger.IsShowDesc = true;
			RF2UI_Control.instance().GoStageMap(nextQuestData.questID, nextQuestData.mapNum);
		}
	}
}
