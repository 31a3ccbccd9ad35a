/*
 * Fills one map entry in the selection list: SetMapInfo stores the map index, names and focuses
 * the entry through mapSetting, and locks or unlocks it by the map-open state. Button clicks route
 * to day or night entry by the clicked object's name, spot info fills the catch-percentage gauge,
 * and the fish-info button raises the block panel and requests album data for this map.
 */
using UnityEngine;
using RentaZaCSharp.String;
using RentaZaCSharp.Utils;
using RentaZaCSharp.Lib;
using System;

// 맵 컨텐츠 Item
public class SelectMapItem : MonoBehaviour 
{
	public GameObject goButtonDay;
	public GameObject goOpenDay;
	public GameObject goLockDay;
	public UISprite sprIconDayOrNight;
	public UILabel labOpenLvDay;
	
	public GameObject bestUserGrp;       //베스트유저그룹
	public UITexture bestUserPicture;
	public UILabel bestUserLV;
	public UILabel bestUserNickName;
	public Texture defaultTexture; 
	
	public SelectMapSetting_New mapSetting;
	public GameObject mapInfoBtn;
	
	private string m_strMapBestUserNick;
	private int m_iMapBestUserIndex;	
	
	private int m_iIndex = 0;
	
	/// <summary>
	/// Order matters: m_iIndex must be set before SetMapOpen, which reads it.
	/// </summary>
	public void SetMapInfo( int index, bool isEffect )
	{
		mapSetting.SetMapName(index);
		m_iIndex = index;
		
		SetMapOpen ();
		
		bestUserGrp.SetActive (false);	
		
		mapSetting.SetFocusSelect(index, isEffect);
	}

    /*  맵 낚시터 오픈여부  */
    void SetMapOpen()
    {
        if(!RF2UI_Control.instance().IsMapOpened(m_iIndex))
        {
            goOpenDay.SetActive(false);
            goLockDay.SetActive(true);
			// Disabling the collider keeps a locked entry from being clicked.
			goButtonDay.GetComponent<Collider>().enabled = false;
            // Map indices start at 101, so map 103 reads quest slot 2; a stored quest number of
            // 1005 is shown as 5 in place of ##.
            int arr_num = m_iIndex-101;
			
			int quest_num = (RF2UI_Control.instance().mainQuest_Mamanger.openMapQuestNumber[arr_num])-1000;
			string open_str = "어부의 길 ## 완료시 열림";
			open_str = open_str.Replace("##",quest_num.ToString());
			
            labOpenLvDay.text = open_str;				
        }
        else
        {
			goButtonDay.GetComponent<Collider>().enabled = true;
            goOpenDay.SetActive(true);
            goLockDay.SetActive(false);
        }			
	}
	
	public void OnClickGo(GameObject go)
	{
		// Only these two button names act; any other name does nothing.
		switch(go.name)
		{
		case "7_Go_btn_day":
			SelectMapPanel.Instance().GoDay(m_iIndex);
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Click_Enter","Day_Btn");
			break;
		case "7_Go_btn_night":
			SelectMapPanel.Instance().GoNight(m_iIndex);
			MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("Click_Enter","Night_Btn");
			break;
		}		
	}
	
	public void SetSpotInfo(bool isEndSpotQuest, int catchFishPercent)
	{
		if(isEndSpotQuest)
		{
			mapSetting.Dot_SpotAlbum.SetActive(true);
		}
		else
		{
			mapSetting.Dot_SpotAlbum.SetActive(false);
		}
		
		// Capped so the gauge is at most full: 45 fills 0.45, while 150 shows 100% and fills 1.
		if(catchFishPercent > 100)
			catchFishPercent = 100;
		
		mapSetting.labCatchFishPercent.text = catchFishPercent + "%";
		mapSetting.sprCatchFishGauge.fillAmount = catchFishPercent*0.01f;
	}
	
	public void OnclickMapFishInfo()
	{
		RF2UI_Control.instance().blockPanel.SetActive(true);
		RF2UI_Control.instance().facebook_json.ReqSpotAlbumCatchFish(m_iIndex);
	}
	
	public void OnclicBestUserInfo()
	{
	}
}
