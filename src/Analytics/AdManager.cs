/*
 * Decides whether a rewarded video ad may be shown and plays it, picking Unity Ads or Vungle
 * according to the status code passed to SetAdStatus. GetIsReady must run before ShowAd, because
 * it stores in currentAD which network ShowAd will use. ShowAd plays through Unity Ads and
 * finishAD runs on the result, switching networks in the alternating mode and recording the view
 * time. That time is persisted under "ADVIEW" and compared with the configured interval to space
 * ads apart.
 */
using UnityEngine;
using UnityEngine.Advertisements;



namespace Analytics
{
	public class AdManager : MonoSingleton<AdManager>
	{
		public const string Vungle_And_APPID	 	= "VUNGLE_ANDROID_APP_ID";
		public const string Vungle_IOS_APPID 		= "VUNGLE_IOS_APP_ID";
		public const string Vungle_WIN_APPID 		= "";

		public const string UnityAd_And_APPID	 	= "UNITY_ADS_ANDROID_GAME_ID";
		public const string UnityAd_IOS_APPID	 	= "UNITY_ADS_IOS_GAME_ID";

		/// <summary>
		/// Vungle readiness as reported through adPlayableEvent; GetIsReady reads it in place of
		/// querying Vungle.
		/// </summary>
		bool m_bIsAvailable_vungle = false;

		/// <summary>
		/// Stored by ShowAd and read by finishAD: 0 records the view time, 1 hands the result to
		/// GotchaUI.
		/// </summary>
		int m_iAfterAction = 0;
		ADSTATUS adStatus = ADSTATUS.None;
		int adRewardValue = 0;

		/// <summary>
		/// Minimum gap in seconds between completed ads, compared by checkTime.
		/// </summary>
		int m_iAdTime = 0;
		bool m_bIsReadyTime = false;
		/// <summary>
		/// UTC milliseconds of the last finished ad started with after-action 0, restored from
		/// "ADVIEW" in Awake.
		/// </summary>
		long m_lLastAdTime = 0;

		/// <summary>
		/// Network for the next ad; GetIsReady and finishAD may change it and ShowAd reads it.
		/// </summary>
		ADKind currentAD;

		public int ADRewardValue
		{
			get { return adRewardValue; }
			set { adRewardValue = value; }
		}

		/// <summary>
		/// Acts only when the status changes, so sending the same status again keeps both the
		/// interval and the current network; a status that matches none of the branches leaves
		/// currentAD as it was.
		/// </summary>
		public void SetAdStatus(int status, int adTime)
		{
			if( (int)adStatus != status)
			{
				adStatus = (ADSTATUS)status;
				m_iAdTime = adTime;

				if(adStatus == ADSTATUS.None)
				{
					currentAD = ADKind.None;
				}
				else if( (adStatus == ADSTATUS.UnityAd_Only) ||
						 (adStatus == ADSTATUS.UnityAd_First) ||
						 (adStatus == ADSTATUS.UnityAd_Vungle)
				)
				{
					currentAD = ADKind.UnityADs;
				}
				else if( (adStatus == ADSTATUS.Vungle_Only) ||
				         (adStatus == ADSTATUS.Vungle_First))
				{
					currentAD = ADKind.Vungle;
				}
			}
		}

		public bool IsAdOn()
		{
			if(adStatus == ADSTATUS.None)
				return false;

			return true;
		}
		
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
			m_bIsAvailable_vungle = false;
			adStatus = ADSTATUS.None;
			// A missing key gives 0, so the first interval check passes for any realistic
			// interval.
			m_lLastAdTime = long.Parse(EncryptedPlayerPrefs.GetString("ADVIEW", "0"));

			if (Advertisement.isSupported)
			{
				Advertisement.Initialize(UnityAd_And_APPID);
			}
			else
			{
				Debug.Log("Platform not supported");
			}
		}
		
		void OnEnable()
		{
		}
		
		void OnDisable()
		{
		}


		void onAdStartedEvent()
		{
		}

		void adPlayableEvent(bool playable)
		{
			m_bIsAvailable_vungle = playable;
		}

		void OnApplicationPause(bool pauseStatus)
		{
		}


		/// <summary>
		/// Example: last ad at 1,000,000 ms and now 1,045,500 ms gives 45 s after integer division,
		/// so an interval of 60 returns false.
		/// </summary>
		bool checkTime()
		{
			long lTick = GotchaUI.UtcNowMilliseconds;

			long lDuration = (lTick - m_lLastAdTime) / 1000L;
			if( lDuration >= m_iAdTime)
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Besides returning readiness, this sets currentAD to the network that will serve the ad;
		/// passing noCheckTime true skips only the interval, not the status check.
		/// </summary>
		public bool GetIsReady(bool noCheckTime)
		{
			// 광고 중지
			if(IsAdOn() == false || ((noCheckTime == false) && (checkTime() == false)) )
			{
				return false;
			}

			if(adStatus == ADSTATUS.UnityAd_Only)
			{
				currentAD = ADKind.UnityADs;
				return Advertisement.IsReady("rewardedVideo");
			}
			else if(adStatus == ADSTATUS.Vungle_Only)
			{
				currentAD = ADKind.Vungle;
				return m_bIsAvailable_vungle;
			}
			else if(adStatus == ADSTATUS.UnityAd_First)
			{
				if(Advertisement.IsReady("rewardedVideo"))
				{
					currentAD = ADKind.UnityADs;
					return true;
				}
				else
				{
					if(m_bIsAvailable_vungle)
					{
						currentAD = ADKind.Vungle;
						return true;
					}
				}

				return false;
			}
			else if(adStatus == ADSTATUS.Vungle_First)
			{
				if(m_bIsAvailable_vungle)
				{
					currentAD = ADKind.Vungle;
					return true;
				}
				else
				{
					if(Advertisement.IsReady("rewardedVideo"))
					{
						currentAD = ADKind.UnityADs;
						return true;
					}
				}

				return false;
			}
			else if(adStatus == ADSTATUS.UnityAd_Vungle)
			{
				if(currentAD == ADKind.UnityADs)
				{
					if(Advertisement.IsReady("rewardedVideo"))
					{
						currentAD = ADKind.UnityADs;
						return true;
					}
					else
					{
						if(m_bIsAvailable_vungle)
						{
							currentAD = ADKind.Vungle;
							return true;
						}
					}
					
					return false;
				}
				else if(currentAD == ADKind.Vungle)
				{
					if(m_bIsAvailable_vungle)
					{
						currentAD = ADKind.Vungle;
						return true;
					}
					else
					{

						if(Advertisement.IsReady("rewardedVideo"))
						{
							currentAD = ADKind.UnityADs;
							return true;
						}
					}
					
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// Readiness is checked again because it may have changed since GetIsReady; when it fails,
		/// finishAD(false) still runs so the caller gets a result.
		/// </summary>
		public void ShowAd(int afterAction)
		{
			m_iAfterAction = afterAction;

			if(currentAD == ADKind.UnityADs)
			{
				string zone = "rewardedVideo";
				if (Advertisement.IsReady(zone))
				{	
					// The panel stays active until finishAD hides it.
					RF2UI_Control.instance().blockPanel.SetActive(true);
					ShowOptions options = new ShowOptions();
					options.resultCallback = HandleShowResult;
					Advertisement.Show(zone, options);
				}
				else
				{
					finishAD(false);
				}
			}
			else if(currentAD == ADKind.Vungle)
			{
			}
		}

		private void HandleShowResult (ShowResult result)
		{
			// ShowResult.Finished ==> 광고 보기 완료, 보상 줌.

			finishAD(result == ShowResult.Finished);
		}

		void finishAD(bool bFinished)
		{
			// Hidden first so it is cleared whatever the outcome.
			RF2UI_Control.instance().blockPanel.SetActive(false);

			if(adStatus == ADSTATUS.UnityAd_Vungle)
			{
				// 양쪽 다인 경우에는, 이미 보여준 쪽은 다음에 보여주지 않는다.
				// 그래서, 여기서 스위칭한다.
				if(bFinished)
				{
					// Switching only on a finished view means a skipped or failed ad is offered
					// again from the same network.
					if(currentAD == ADKind.UnityADs)
					{
						currentAD = ADKind.Vungle;
					}
					else if(currentAD == ADKind.Vungle)
					{
						currentAD = ADKind.UnityADs;
					}
				}
			}

			if(m_iAfterAction == 0) // Ad 버튼 클릭
			{
				if(bFinished)
				{
					// 광고 클릭 시간 유지
					m_lLastAdTime = GotchaUI.UtcNowMilliseconds;
					string sValue = m_lLastAdTime.ToString();
					// Persisted so the interval survives restarts and is read back in Awake.
					EncryptedPlayerPrefs.SetString("ADVIEW", sValue);

					//광고보기 개인화 적용시 광고 완료 수치를 서버에 전송 하기
					RF2UI_Control.instance().facebook_json.SetJsonData(2030, false);
				}
			}
			else if(m_iAfterAction == 1) // 대쉬 구입 후
			{
				if(GotchaUI.Instance != null)
				{
					GotchaUI.Instance.AfterShowAd(bFinished);
				}
			}

		}
	}
}
