/*
 * Runs a roulette event popup that downloads and caches the wheel texture and shows counts and
 * timers from EventManager. It also spins a ten-sector wheel whose landing sector the server
 * chooses. Start sends a roll request, and OnReceiveRollRoulette turns the returned point into a
 * target angle. CheckRoulette then accelerates the wheel each frame and, on Stop or after 12
 * seconds at full speed, decelerates it onto that angle. FinishRouletteRoll reads the final angle
 * back into a point and sends it, and OnReceiveRouletteResult refreshes counts and resets the
 * wheel through Roulette_Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RouletteEevnetPopup : MonoBehaviour 
{
	// Label
	public UILabel labTitle;
	public UILabel labStartRoll;
	public UILabel labStopRoll;
	public UILabel labTryCountTxt;
	public UILabel labRewardTxt;
	public UILabel labRemainCountTxt;
	public UILabel labGetCountTxt;
	public UILabel labHowTxt;
	public UILabel labToMailTxt;
	public UILabel labResetTxt;

	public UILabel labTryCountValue;
	public UILabel labRemainCountValue;
	public UILabel labGetCounValue;
	public UILabel labTodayResetValue;
	public UILabel labRemainTimeValue;
	public RouletteRewardInfoGrp rewardInfoGrp;
	public RouletteHowToInfoGrp howInfoGrp;

	public Texture2D texBody;

	public UITexture Texture_body;
	public GameObject goLoading;
	public GameObject eventWindow;

	public GameObject goBtnStart;
	public GameObject goBtnStop;

	public GameObject goRollEffect;
	public GameObject goEndEffect;

	/// <summary>
	/// Finish-count rewards from EventManager. ShowReward indexes rewardInfoGrp.item in parallel,
	/// so that array must hold at least this many entries.
	/// </summary>
	List<MarbleFinishReward> listRewards;

	Roulette_State mState = Roulette_State.None;

	bool m_bWaitNet = false;

	int m_iMyTodayGetCount;
	int m_iMyTodayMaxCount;
	int m_iMyTryCount = 0;
	/// <summary>
	/// Refreshed by UpdateRemainCount. Roulette_Init lets the start button take clicks only while
	/// this is above zero.
	/// </summary>
	int m_iMyRemainCount = 0;

	public GameObject goBlock;
	public Roullette_rotation_snd	_RoulletteSound;

	void Awake()
	{
		eventWindow.SetActive(false);
	}

	void Update()
	{
		// Timer and wheel updates run only while the event window is shown, so hiding it freezes
		// the wheel.
		if(eventWindow.activeSelf)
		{
			SetTimer();
			CheckRoulette();
		}
	}

	public void ChangeLang()
	{
		labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(0);
		labStartRoll.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(1);
		labStopRoll.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(2);
		labTryCountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(3);
		labRewardTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(4);
		labRemainCountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(5);
		labGetCountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(6);
		labHowTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(12);
		labToMailTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalMarble(4);
		labResetTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalMarble(2);

		rewardInfoGrp.labRewardsTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(7);
		rewardInfoGrp.labRewardsTitle2.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(8);
		rewardInfoGrp.labFinishCountTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(9);
		rewardInfoGrp.labCloseTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(10);
		rewardInfoGrp.labToMailTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(11);

		howInfoGrp.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalRoulette(12);
		howInfoGrp.labInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetRivalMarble(13);
	}

	public void OpenPopup()
	{
		rewardInfoGrp.root.SetActive(false);
		howInfoGrp.root.SetActive(false);

		eventWindow.SetActive(false);
		goLoading.SetActive(false);
		gameObject.SetActive(true);

		ChangeLang();

		// The texture is cached in texBody, so only the first opening downloads it and later
		// openings show the window at once.
		if(texBody == null)
		{
			goLoading.SetActive(true);
			StartCoroutine(GetEventTexture());
		}
		else
		{
			ShowEventWidow();
		}
	}

	IEnumerator GetEventTexture()
	{
		texBody = null;

		string bodyUrl = EventManager.instance().getRouletteBodyTextureUrl();

		// The URL is escaped before the request. On any request error texBody stays null and the
		// branch below hides the popup.
		using (WWW www = new WWW(System.Uri.EscapeUriString(bodyUrl)))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				texBody = www.texture;
			}
		}

		if(texBody == null)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupMSG.POPUP_MSG_FAILED_CONNETION_MARBLEEVENT, RF2UI_Popup_Control.PopupType.PB_OK);
			goLoading.SetActive(false);
			gameObject.SetActive(false);
		}
		else
		{
			ShowEventWidow();
		}
	}

	void SetTimer()
	{
		// This runs every frame from Update, so once the event has ended the start collider is
		// disabled again on the next frame, even if Roulette_Init or UpdateRemainCount turned it
		// on.
		labRemainTimeValue.text = GlobalData.Instance().GetRemainTime(EventManager.instance().GetEndRouletteTime());
		if(EventManager.instance().IsEndRouletteEvent())
		{
			goBtnStart.GetComponent<Collider>().enabled = false;
		}

		labTodayResetValue.text = GlobalData.Instance().getReminTimeHHMMSS(EventManager.instance().GetRouletteResetTime());
	}

	#region Event
	public void ShowEventWidow()
	{
		// Resets the wheel to 18 degrees, the middle of the first 36-degree sector, which
		// SendRouletteResult reads as point 1.
		Vector3 v = rouletteTrans.localEulerAngles;
		v.z = 18.0f;
		rouletteTrans.localEulerAngles = v;

		Texture_body.mainTexture = texBody;

		// 이벤트 정보
		m_iMyTodayGetCount = EventManager.instance().GetRouletteDayCount();
		m_iMyTodayMaxCount = EventManager.instance().GetRouletteLimitGetCount();


		// 보상 정보
		listRewards = EventManager.instance().gerRouletteFinishReward();
		labGetCounValue.text = m_iMyTodayGetCount.ToString() + "/" + m_iMyTodayMaxCount.ToString();
		// The remaining count is refreshed before Roulette_Init below, because Roulette_Init uses
		// it to decide whether the start button accepts clicks.
		UpdateRemainCount();
		UpdateFinishCount();

		SetTimer();


		goLoading.SetActive(false);
		eventWindow.SetActive(true);

		mState = Roulette_State.BasicInfo;
		Roulette_Init();
	}

	public void UpdateRemainCount()
	{
		m_iMyRemainCount = EventManager.instance().GetRouletteRemainCount();
		labRemainCountValue.text = m_iMyRemainCount.ToString();

		goBtnStart.GetComponent<Collider>().enabled = ( m_iMyRemainCount > 0 );
	}

	void UpdateFinishCount()
	{
		m_iMyTryCount = EventManager.instance().GetRouletteTryCount();
		labTryCountValue.text = m_iMyTryCount.ToString();
	}

	/// <summary>
	/// 이벤트 닫기
	/// </summary>
	public void ClosePopup()
	{
		// Each call closes one layer only: the reward panel first, then the how-to panel, then the
		// whole popup. Nothing closes while the window is hidden or m_bWaitNet is set.
		if(!eventWindow.activeSelf || m_bWaitNet)
		{
			return;
		}

		if(rewardInfoGrp.root.activeSelf)
		{
			rewardInfoGrp.root.SetActive(false);
		}
		else if(howInfoGrp.root.activeSelf)
		{
			howInfoGrp.root.SetActive(false);
		}
		else if(gameObject.activeSelf)
		{
			goLoading.SetActive(false);
			eventWindow.SetActive(false);
			gameObject.SetActive(false);
		}
	}


	public bool CheckBackKey()
	{
		// Returns false while the general popup panel is showing; every other path returns true.
		if(RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf)
		{
			return false;
		}

		// goBlock is active while the wheel spins, so the back key is consumed there without
		// closing anything.
		if(goBlock.activeSelf)
		{
			return true;
		}

		if(!m_bWaitNet && !goLoading.activeSelf)
		{
			ClosePopup();
		}
		return true;
	}

	public void OnClickClose()
	{
		if(m_bWaitNet)
		{
			return;
		}
		ClosePopup();
	}
	/// <summary>
	/// 게임 시작버튼 클릭
	/// </summary>
	public void OnClickStart()
	{
		// The collider is disabled before sending so further clicks can't send a second roll. The
		// reply handlers and Roulette_Init turn it back on.
		goBtnStart.GetComponent<Collider>().enabled = false;
		EventManager.instance().SendRollRoulette();
	}

	/// <summary>
	/// 게임 정지 버튼 클릭
	/// </summary>
	public void OnClickStop()
	{
		// Clicks are ignored before a spin starts and after a stop has begun.
		if(bRoulette_Start && bRoulette_Stop == false)
		{
			Roulette_Stop();
		}
	}

	/// <summary>
	/// 일반 버튼 처리(인포, 승리 보상수령, 닫기 버튼)
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnClickBtn(GameObject go)
	{
		// Buttons are routed by GameObject name, so renaming one in the scene disconnects it from
		// its action.
		switch(go.name)
		{
		case "2_how_btn":
			ShowHowTo();
			break;
		case "2_reward_btn":
			ShowReward();
			break;
		case "2_reward_close_btn":
			ClosePopup();
			break;
		case "2_reward_receive_btn":
			break;
		case "2_ok_btn_howto":
			ClosePopup();
			break;
		}
	}

	IEnumerator FinishRouletteRoll()
	{
		goRollEffect.SetActive(false);
		goEndEffect.SetActive(true);

		yield return new WaitForSeconds(0.6f);

		SendRouletteResult();
	}

	void SendRouletteResult()
	{
		float fZ = rouletteTrans.localEulerAngles.z;
		// Normalizes the angle to 0..360 and maps each 36-degree sector to points 1..10. For
		// example, z = 100 gives (int)(100/36)+1 = 3, and z = 359 gives 10.
		fZ = (fZ + 360) % 360;
		int point = (int)(fZ / 36f) +1;

		EventManager.instance().SendRouletteResult(point);
	}

	void ShowRollReward()
	{
		UpdateFinishCount();
		UpdateRemainCount();
		string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(7);
		RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg);

		Roulette_Init();
	}

	public void OnReceiveRollRoulette(int point, int num)
	{
		if(num == (int)Roulette_Result.Success)
		{
			// Server points are 1-based. Point 3 becomes kind 2, whose target 18 + 2*36 = 90 lies
			// in the sector SendRouletteResult reads back as 3.
			Roulette_Start(point-1);
		}
		else if(num == (int)Roulette_Result.EventEnd || num == (int)Roulette_Result.NetworkError)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupMSG.POPUP_MSG_FAILED_CONNETION_MARBLEEVENT, RF2UI_Popup_Control.PopupType.PB_OK);
			goBtnStart.GetComponent<Collider>().enabled = true;

			Roulette_Init();
		}
		else if(num == (int)Roulette_Result.NotRemainCount)
		{
			goBtnStart.GetComponent<Collider>().enabled = true;

			ClosePopup();
			string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg);

			Roulette_Init();
		}
		m_bWaitNet = false;
	}

	public void OnReceiveRouletteResult(int point, int num)
	{
		if(num == (int)Roulette_Result.Success)
		{
			// ShowRollReward refreshes both counts before showing its message and resetting the
			// wheel.
			ShowRollReward();
		}
		else if(num == (int)Roulette_Result.EventEnd || num == (int)Roulette_Result.NetworkError)
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupMSG.POPUP_MSG_FAILED_CONNETION_MARBLEEVENT, RF2UI_Popup_Control.PopupType.PB_OK);
			goBtnStart.GetComponent<Collider>().enabled = true;

			Roulette_Init();
		}
		else if(num == (int)Roulette_Result.NotRemainCount)
		{
			goBtnStart.GetComponent<Collider>().enabled = true;

			ClosePopup();
			string msg = RF2UI_Control.instance().m_UI_SystemFont.GetGoldBarEvent(9);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg);
		}
		m_bWaitNet = false;
	}

	void ShowReward()
	{
		rewardInfoGrp.root.SetActive(true);

		int iCount = listRewards.Count;
		for(int i=0; i< iCount; ++i)
		{
			// Each item gets its threshold and the current try count, so items whose threshold is
			// at or under m_iMyTryCount show their obtained marker.
			rewardInfoGrp.item[i].SetInfo(listRewards[i].finishCount, m_iMyTryCount, listRewards[i].rewardID, listRewards[i].rewardCount);
		}
		rewardInfoGrp.labFinishCountValue.text = m_iMyTryCount.ToString();

		rewardInfoGrp.root.SetActive(true);
	}

	void ShowHowTo()
	{
		howInfoGrp.root.SetActive(true);
	}
#endregion

	// 배경
	public Transform rouletteTrans;
	/// <summary>
	/// bRoulette_Start stays true from Roulette_Start until speed reaches zero. bRoulette_Stop
	/// marks the deceleration phase.
	/// </summary>
	bool bRoulette_Start = false;
	bool bRoulette_Stop = false;
	int m_iRoulette_Stop_State = 0;
	float m_fRoulette_Speed = 0.0f;
	/// <summary>
	/// Speed is in degrees per frame, since CheckRoulette subtracts it from the angle each frame
	/// without Time.deltaTime. The add rate is per second, so with both at 20, full speed comes
	/// after about one second.
	/// </summary>
	public float m_fRoulette_MaxSpeed = 20.0f;
	public float m_fRoulette_addSpeed = 20.0f;
	int m_iTartget_Kind = 0;
	float m_fTarget_ang_z = 0.0f;
	float m_fStop_value = 0.0f;
	Vector3 m_v3Reward_ang = new Vector3(0.0f ,0.0f ,0.0f);
	public float m_fMaxSpeedTime = 0.0f;

	float m_fCurrentZ = 0.0f;
	float m_fBeforeZ = 0.0f;

	// min 속도에 취약
	public float m_MinusSpeed = 0.04f;


	void Roulette_Init()
	{
		// Resets all spin state so the next roll starts from zero speed with the start button
		// showing.
		goBtnStart.GetComponent<Collider>().enabled = ( m_iMyRemainCount > 0 );
		goBtnStop.GetComponent<Collider>().enabled = true;

		goBtnStart.SetActive(true);
		goBtnStop.SetActive(false);
		goRollEffect.SetActive(false);
		goEndEffect.SetActive(false);
		goBlock.SetActive(false);

		bRoulette_Start = false;
		bRoulette_Stop = false;
		m_iRoulette_Stop_State = 0;
		m_fRoulette_Speed = 0.0f;
		m_iTartget_Kind = 0;
		m_fTarget_ang_z = 0.0f;
		m_fMaxSpeedTime = 0.0f;
	}

	/// <summary>
	/// 룰렛 시작
	/// </summary>
	public void Roulette_Start(int kind)
	{
		goBtnStart.GetComponent<Collider>().enabled = false;
		_RoulletteSound.SetSpinStats(_RoulletteSound._start);
		bRoulette_Start = true;
		bRoulette_Stop = false;
		m_iTartget_Kind = kind;
		// The target is the middle of sector kind: kind 0 gives 18 degrees and kind 9 gives 342.
		m_fTarget_ang_z = 18 +  m_iTartget_Kind * 36;

		goBlock.SetActive(true);
		goRollEffect.SetActive(true);
	}

	/// <summary>
	/// 룰렛 멈춤
	/// </summary>
	void Roulette_Stop()
	{
		bRoulette_Stop = true;
		m_iRoulette_Stop_State = 0;
		goBtnStop.GetComponent<Collider>().enabled = false;
	}


	/// <summary>
	/// 룰렛 돌리기 처리
	/// </summary>
	void CheckRoulette()
	{
		if(bRoulette_Start == true)
		{
			if(m_fRoulette_Speed >= m_fRoulette_MaxSpeed)
			{
				m_fMaxSpeedTime += Time.deltaTime;

				// After 12 seconds at full speed the wheel stops on its own, without a Stop click.
				if(m_fMaxSpeedTime >= 12.0f && bRoulette_Stop == false)
				{
					Roulette_Stop();
				}
			}


			if( bRoulette_Stop == false)
			{
				// 속도 증가
				if(m_fRoulette_Speed < m_fRoulette_MaxSpeed)
				{
					m_fRoulette_Speed += m_fRoulette_addSpeed * Time.deltaTime;
					// Volume follows speed; at 10 of 20 degrees per frame it plays at half the
					// sound setting.
					_RoulletteSound._SFXsource.volume = SettingData.Instance().soundVolume * (m_fRoulette_Speed/m_fRoulette_MaxSpeed);
					if(m_fRoulette_Speed >= m_fRoulette_MaxSpeed)
					{
						m_fRoulette_Speed = m_fRoulette_MaxSpeed;
					}
				}
				else
				{
					// The start button is swapped for the stop button only at full speed, so a
					// stop always begins at m_fRoulette_MaxSpeed.
					if(goBtnStart.activeSelf == true)
					{
						goBtnStart.SetActive(false);
						goBtnStop.SetActive(true);
					}
				}
			}
			// 멈추기
			else
			{
				if( m_fRoulette_Speed > 0.0f)
				{
					// 3단 계 감소하면서 멈추기
					switch(m_iRoulette_Stop_State)
					{
						case 0 :
						{
							// 현재 속도 값
							float fRemainSpeed = m_fRoulette_Speed;
							// Sums the degrees still to turn by repeating state 2's steps: each
							// step subtracts m_MinusSpeed and adds what remains. The sum starts at
							// m_fRoulette_MaxSpeed because the frame in which state 1 snaps still
							// turns at full speed. For example, from 0.1 with step 0.04 the steps
							// add 0.06, 0.02 and -0.02.
							float fCountZ = m_fRoulette_MaxSpeed;
							bool bEndCount = true;
							while(bEndCount)
							{
								if(fRemainSpeed > 0.0f)
								{
									fRemainSpeed -= m_MinusSpeed;
									fCountZ += fRemainSpeed;
								}
								else
								{
									bEndCount = false;
								}
							}

							// 전체 속도에서 남은 z 더 돌아가는 값
							m_fStop_value = ((fCountZ + m_fTarget_ang_z) % 360);
							m_iRoulette_Stop_State = 1;
							m_fBeforeZ = rouletteTrans.localEulerAngles.z;
						}
						break;

						case 1 :
						{
							// 레드 값까지 이동
							m_v3Reward_ang = rouletteTrans.localEulerAngles;
							m_fCurrentZ = m_v3Reward_ang.z;

							// The angle falls each frame, so a rise means it wrapped past 0. A
							// stop angle smaller than one frame's step could be skipped during the
							// wrap, so the wheel snaps to it then.
							if(m_fCurrentZ > m_fBeforeZ && m_fStop_value < m_fRoulette_MaxSpeed)
							{
								m_v3Reward_ang.z = m_fStop_value ;
								rouletteTrans.localEulerAngles = m_v3Reward_ang;
								m_iRoulette_Stop_State = 2;
							}
							else if(m_v3Reward_ang.z <= m_fStop_value)
							{
								// Otherwise it snaps once the angle reaches or passes the stop
								// angle; if the wheel is already below it, this happens on the
								// first frame.
								m_v3Reward_ang.z = m_fStop_value ;
								rouletteTrans.localEulerAngles = m_v3Reward_ang;
								m_iRoulette_Stop_State = 2;
							}
							else
							{
								m_fBeforeZ = m_fCurrentZ;
							}
						}
						break;

						case 2 :
						{
							// 속도 감소 
							m_fRoulette_Speed -= m_MinusSpeed;
							_RoulletteSound._SFXsource.volume = SettingData.Instance().soundVolume * (m_fRoulette_Speed/m_fRoulette_MaxSpeed);
						}
						break;
					}
				}
				else
				{
					// At zero speed the spin ends, and FinishRouletteRoll reads the final angle
					// 0.6 seconds later.
					bRoulette_Start = false;

					StartCoroutine(FinishRouletteRoll());

					_RoulletteSound.SetSpinStats(_RoulletteSound._idle);
				}
			}

			m_v3Reward_ang = rouletteTrans.localEulerAngles;
			// Applied every frame while spinning, after the speed changes above, including the
			// snap frame of state 1.
			m_v3Reward_ang.z -=  m_fRoulette_Speed;
			rouletteTrans.localEulerAngles = m_v3Reward_ang;
		}

	}
}
