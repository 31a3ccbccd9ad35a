/*
 * Shows server-supplied notices one at a time in a popup. setNotice parses entries into NoticeList
 * and rewinds the cursor. nextNotice advances the cursor, skipping notices already dismissed today
 * unless replaying, and then either hides the popup and sets bEndNotice or starts ShowNotice to
 * download the body image. Every close path calls nextNotice again, so m_iCurrentIndex,
 * m_bIsShowNotice and m_bIsRestartNotice are state shared across these calls.
 */
using UnityEngine;
using System;

using System.Collections;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// Notice mgr.
/// </summary>
public class NoticeMgr : MonoBehaviour {

	static NoticeMgr inst = null;

	public bool bEndNotice = false;

	// 	Nindex : 해당 공지사항의 Index값 (고유값임)
	//	bodyURL : Body Texture(공지할 본문)
	//	action :  0 : 닫기, 1 : 상세보기 (새창에 띄운다. 이때 redirectURL에 url이 들어간다.)
	//	redirectURL : 이동할 URL.
	//	stTime :  공지 시작 시간
	//	endTime : 공지 종료 시간


	public int m_iTotalCount = 0;
	public int m_iCurrentIndex = 0;
	
	public bool bIsLoadingNotice = false;
	
	public UIPanel		NoticePopupPanel;
	public NoticeItem noticeItemPanel;

	public List<NoticeData> NoticeList = new List<NoticeData>();

	private bool m_bIsShowNotice = false;
	
	private bool m_bIsRestartNotice = false;


	//싱글톤
	public static NoticeMgr Instance()
	{
		// Searches the scene only while inst is null, so a missing manager is searched for again
		// on each call.
		if(inst == null)
		{
			inst = FindObjectOfType(typeof(NoticeMgr)) as NoticeMgr;
		}
		return inst;
	}


	/// <summary>
	/// Replays from the first notice with date filtering off; with no notices it shows popup 10121
	/// instead.
	/// </summary>
	public void ReStartNotice()
	{
		if(m_iTotalCount ==0)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(10121, RF2UI_Popup_Control.PopupType.PB_OK);
			return;
		}
		bEndNotice = false;
		m_iCurrentIndex = -1;
		m_bIsRestartNotice = true;
		nextNotice();
	}

	public void clearList()
	{
		if(NoticeList == null)
		{
			NoticeList = new List<NoticeData>();
		}
		NoticeList.Clear();
	}

	/// <summary>
	/// Appends to NoticeList, so earlier entries stay unless clearList ran first; a missing key or
	/// a non-numeric field throws partway through. A null list only zeroes the count.
	/// </summary>
	public void setNotice(List<System.Object> listObj)
	{
		if(listObj != null)
		{
			foreach(Dictionary<string, System.Object> val in listObj)
			{
				NoticeData noticeData = new NoticeData(int.Parse(val["nIndex"].ToString()),
				                                       val["bodyURL"].ToString(),
				                                       int.Parse(val["action"].ToString()),
				                                       val["redirectURL"].ToString(),
				                                       long.Parse(val["stTime"].ToString()),
				                                       long.Parse(val["endTime"].ToString()));
				NoticeList.Add(noticeData);
			}

			bEndNotice = false;
			m_iTotalCount = NoticeList.Count;
			// Set to -1 because nextNotice increments before reading, so its first call lands on
			// entry 0.
			m_iCurrentIndex = -1;
			m_bIsShowNotice = false;
		}
		else
		{
			m_iTotalCount = 0;
		}
	}




	public void nextNotice()
	{
		int iNowDate = RF2Facebook_Json.nowDateToInt();
		int iSave_Date = 0;
		
		int iNoticeIndex = 0;

		m_iCurrentIndex++;

		// An entry is shown when its saved "NI"+nIndex date is below today's integer date; an
		// entry whose saved value equals today is skipped.
		if(!m_bIsRestartNotice)
		{
			while(m_iCurrentIndex < m_iTotalCount)
			{
				iNoticeIndex = NoticeList[m_iCurrentIndex].nIndex;
				iSave_Date = EncryptedPlayerPrefs.GetInt("NI"+iNoticeIndex, 0);
				
				if(iSave_Date < iNowDate)
				{
					//본적 없거나, 오늘 안 본 거면 표시
					break;
				}
				
				m_iCurrentIndex++;
			}
		}

		m_bIsShowNotice = false;
			
		// Ending also clears replay mode, so the next pass filters by date again.
		if(m_iCurrentIndex >= m_iTotalCount)
		{
			NoticePopupPanel.gameObject.SetActive(false);
			removeNoticeItem();
			bEndNotice = true;
			m_bIsRestartNotice = false;
		}
		else
		{
			if(!NoticePopupPanel.gameObject.activeSelf)
			{
				NoticePopupPanel.gameObject.SetActive(true);
			}
			StartCoroutine(ShowNotice());
		}
	}
		


	public void OnClickClose()
	{
		removeNoticeItem();
		nextNotice();
	}

	public void OnClickNotice()
	{
		// Action 0 closes like the close button, 1 opens redirectURL and keeps the notice up, and
		// 2 to 10 hide the popup and open a screen; above 10 the popup is only hidden. For every
		// action except 0, nextNotice is not called here.
		switch(NoticeList[m_iCurrentIndex].action)
		{
		case 0:
			OnClickClose();
			break;
		case 1:
			Support.ShowNoticeLinkPage(NoticeList[m_iCurrentIndex].redirectURL);
			break;
		default:
			if(NoticeList[m_iCurrentIndex].action >= 2)
			{
				NoticePopupPanel.gameObject.SetActive(false);
				removeNoticeItem();
				switch(NoticeList[m_iCurrentIndex].action)
				{
				case 2:
					// 버니
					RF2UI_Control.instance().ShowRechargeBucks();
					break;
				case 3:
					// 가챠
					RF2UI_Control.instance().ShowStore(4);
					break;

				case 4:
					// 햄버거
					RechargePurchase.Instance.OpenRecharge(15);
					break;
				case 5:
				case 6:
				case 7:
				case 8:
					// N번째 번들.
					RF2UI_Control.instance().ShowStore(NoticeList[m_iCurrentIndex].action - 5);
					break;
				case 9:
					//가챠 열어줌.
					GotchaUI.OpenGotchaUI(false);
					break;
				case 10:
					//업데이트
					GlobalData.Instance().GoUpdate();
					break;

				}
			}
			break;
		}
	}

	public void OnClickNoMorreToday()
	{
		// Saving today's date under the key that nextNotice reads hides this notice until the date
		// changes; clearing the check saves 0. The notice closes either way.
		bool tt = ! NoticeList[m_iCurrentIndex].bIsNoMoreToday;
		NoticeList[m_iCurrentIndex].bIsNoMoreToday= tt; 
		noticeItemPanel.SetNoMoreTodayCheck(NoticeList[m_iCurrentIndex].bIsNoMoreToday);

		int iIndex = NoticeList[m_iCurrentIndex].nIndex;
		if(NoticeList[m_iCurrentIndex].bIsNoMoreToday)
		{
			int iNowDate = RF2Facebook_Json.nowDateToInt();
			EncryptedPlayerPrefs.SetInt("NI"+iIndex, iNowDate );
		}
		else
		{
			EncryptedPlayerPrefs.SetInt("NI"+iIndex, 0 );
		}
		OnClickClose();
	}

	public bool CheckBackKey()
	{
		// Returns true whenever the popup is up, even while a notice is still loading, so the
		// caller treats the back key as handled.
		if(NoticePopupPanel.gameObject.activeSelf)
		{
			if(m_bIsShowNotice)
			{
				OnClickClose();
			}
			//표시중이면 넘어가고.. 로딩중이면 불가능.
			return true;
		}
		return false;
	}



	
	
	
	private void removeNoticeItem()
	{
		if(noticeItemPanel != null)
		{
			Destroy(noticeItemPanel.gameObject);
			noticeItemPanel = null;
		}
	}
	
	/// <summary>
	/// Builds a fresh item prefab for each notice under the popup panel; a failed download moves on
	/// through nextNotice, so consecutive bad URLs are passed one after another.
	/// </summary>
	IEnumerator ShowNotice()
	{
		bIsLoadingNotice = true;
		removeNoticeItem();
		
		if(noticeItemPanel == null)
		{
			noticeItemPanel = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "notice_item").GetComponent<NoticeItem>();
			noticeItemPanel.transform.parent = NoticePopupPanel.transform;
			noticeItemPanel.transform.localRotation = Quaternion.identity;
			noticeItemPanel.transform.localScale = Vector3.zero;
		}
		string url = Uri.EscapeUriString(NoticeList[m_iCurrentIndex].bodyURL);
		
		WWW www = new WWW(url);
		
		yield return www;
		
		if (www.error == null)
		{
			noticeItemPanel.mNoticeTexture.mainTexture = www.texture;
			noticeItemPanel.mNoticeTexture.gameObject.SetActive(true);
			
			noticeItemPanel.mNoticeTexture.width = 566;
			noticeItemPanel.mNoticeTexture.height = 900;
			
			// Only the close button is offered for action 0, or until tutorial 0 is finished.
			if(NoticeList[m_iCurrentIndex].action == 0 || !TutorialMgr.Instance().isEndTutorial(0))
			{
				noticeItemPanel.SetButton(0, this.gameObject);
			}
			else
			{
				noticeItemPanel.SetButton(1, this.gameObject);
			}
			
			noticeItemPanel.SetNoMoreTodayCheck(NoticeList[m_iCurrentIndex].bIsNoMoreToday);
			
			string sStTime = FPTimeZone.GetDate(NoticeList[m_iCurrentIndex].stTime);
			string sEndTime = FPTimeZone.GetDate(NoticeList[m_iCurrentIndex].endTime);
			noticeItemPanel.labTerm.text = sStTime+" ~ "+sEndTime;


			// Replay ignores saved dates, so the no-more-today toggle is hidden.
			if(m_bIsRestartNotice)
			{
				noticeItemPanel.goNoMore.SetActive(false);
			}
			if(!noticeItemPanel.Tween_scale_panel.gameObject.activeSelf)
			{
				noticeItemPanel.Tween_scale_panel.gameObject.SetActive(true);
			}
			
			noticeItemPanel.Tween_scale_panel.ResetToBeginning();
			noticeItemPanel.Tween_scale_panel.PlayForward();
			noticeItemPanel.mNoticeTexture.ResizeCollider();
			bIsLoadingNotice = false;
			m_bIsShowNotice = true;
		}
		else
		{
			//error
			nextNotice();
		}
		www.Dispose();
		www = null;
	}

}
