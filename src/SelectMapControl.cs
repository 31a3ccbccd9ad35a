/*
 * Runs the map-selection screen: Awake and Start set up background music at the saved volume,
 * start the linked SelectMapUI and run one-off lobby checks. Update then works through gated
 * stages each frame: it waits while loading or while a general popup is open, steps the shared
 * CheckDailyFlow value through daily-connect and daily-bonus, then the notice chain, the
 * special-package roll and finally one tutorial check. Each stage returns early until it is done,
 * so later stages start only after earlier ones finish.
 */
using UnityEngine;
using RentaZaCSharp.String;
using RentaZaCSharp.Utils;
using RentaZaCSharp.Lib;

public class SelectMapControl : UIControl
{
	
	
	public enum eModeName
	{
		eMode_Normal,		
		eMode_EX
	}
	
	private SelectMapUI selectMapUI;
	
	private int currMode;
		
	public int CURR_MODE
	{
		get { return currMode; }
	}
	
	
	public int MapIndex
	{
		get	{ return currStage; }
	}	
		
	private int currStage = -1;

	public AudioSource m_audio;

	private bool getGift_Item = false;
	public bool GetGift_Item {
		set {getGift_Item = value;}
		get {return getGift_Item;}
	}
	
	public bool checkDailyBonus = false;
	public bool checkNotice = false;
	
	void  Awake()
	{
		m_audio = GetComponent<AudioSource>();
		m_audio.volume = SettingData.Instance().musicVolume;
	}
	
	bool bCheckTutorial = false;
	
	void  Start()
	{
		// Resetting to 0 makes Update restart the daily-connect check each time this screen
		// starts.
		RF2UI_Control.instance().CheckDailyFlow = 0;
		
		// 배경 음악 설정
		m_audio.volume = SettingData.Instance().musicVolume;
		m_audio.Play();
	    StartUI();
		getGift_Item = false;
		
		SpecialPackageMgr.Instance().InitCheck();		
		
		RF2UI_Control.instance().facebook_json.CheckChangeInfo();
		RF2UI_Control.instance().facebook_json.CheckAlbumQuest();
		EventManager.instance().CheckAllEvent();
		EventManager.instance().CheckMarbleEvent(false);
	}
	
	
    void Update()
    {
		if(RF2UI_Control.instance().bLoadingFadeOn)  // 로딩 중일 경우.
			return;

		if(RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf)  // 팝업창이 나와 있을 경우.
			return;
		
		
		// Stages 1 and 3 only wait, and nothing in this method moves the value out of them; any
		// value outside 0 to 3, such as 100, falls through to the checks below.
		if(RF2UI_Control.instance().CheckDailyFlow == 0)
		{			
			RF2UI_Control.instance().CheckDailyFlow = 1;
			RF2UI_Control.instance().facebook_json.DailyConnectCheck();			
			return;
		}
		else if(RF2UI_Control.instance().CheckDailyFlow == 1)
		{
			return;
		}
		else if(RF2UI_Control.instance().CheckDailyFlow == 2)
		{
			if(RF2UI_Control.instance().getShowDaily())
			{
				if(GameMain.Instance().LoadingEnd)
				{
					RF2UI_Control.instance().CheckDailyFlow = 3;
					RF2UI_Control.instance().setShowDaily(false);
					RF2UI_Control.instance().ShowDailyBonus(true);
				}
			}
			else
				RF2UI_Control.instance().CheckDailyFlow = 100;
			return;
		}
		else if(RF2UI_Control.instance().CheckDailyFlow == 3)
		{
			return;
		}

		
		if(!checkNotice)
		{
			checkNotice = true;	
			if(!NoticeMgr.Instance().bEndNotice)
				NoticeMgr.Instance().nextNotice();
		}
		
		if(!NoticeMgr.Instance().bEndNotice)
			return;
		
		if(!SpecialPackageMgr.Instance().bIsCheck)
		{
			// On first view Rate is 100, so the lobby package check always runs; otherwise only
			// draws below 10 run it. A failed roll sets both flags so the roll is not repeated.
			int Rate = SpecialPackageMgr.Instance().bFirstView ? 100 : 10;
			if((int)WellRandom.Well512.Next(0,100) < Rate)
				SpecialPackageMgr.Instance().CheckSpecialPackageList("Lobby");
			else
			{
				SpecialPackageMgr.Instance().bIsCheck = true;
				SpecialPackageMgr.Instance().bIsEndView = true;
			}			
		}
		
		if(!SpecialPackageMgr.Instance().IsEndCheck())
			return;
		
		// 칭호보상대화면 막기
		if(RF2UI_Control.instance().m_bBlockCheck)
			return;
		
		// The tutorial check runs at most once per instance.
		if(!bCheckTutorial)
		{
			bCheckTutorial = true;
			TutorialMgr.Instance().CheckSelectMapTutorial();
		}
	}
	
	public override void StartUI()
	{
		// uiObject comes from UIControl; the back-reference is set before SelectMapUI.StartUI
		// runs.
		selectMapUI = uiObject.GetComponent<SelectMapUI>();
		selectMapUI.selectMapControl = this;
	    selectMapUI.StartUI();
	}
	
	public override void EndUI()
	{
		selectMapUI.EndUI();
	}
}
