/*
 * Membership popup that shows either a purchase view with 30-day and 7-day plans or, for a VIP
 * player, a remaining-time view. OpenPopup reloads localized text through ChangeLang_Membership,
 * picks the view from Player.IsVIP and shows the object. Update then refreshes the remaining
 * period every frame and reopens the popup when VIP time runs out, or when the player is not VIP
 * and the purchase view is hidden. The strDD to strSS unit suffixes are filled in
 * ChangeLang_Membership and must be set before GetTimeSpanString runs. Both close handlers hand
 * over to NoticeMgr so a pending notice can be shown.
 */
using UnityEngine;

public class MembershipPopup : MonoBehaviour {

	/// <summary>
	/// At least nine labels are needed: indices 0 and 1 share one string, and 6 and 7 share
	/// another.
	/// </summary>
	public UILabel[] labLocalize;

	public UILabel labBenefit30_0;
	public UILabel labBenefit30_1;
	public UILabel labBenefit30_2;
	public UILabel labBenefit7_0;
	public UILabel labBenefit7_1;
	public UILabel labBenefit7_2;

	public UILabel labPrice30;
	public UILabel labPrice7;

	public GameObject goAutoBattleInfo;
	public GameObject bottomInfo;

	public GameObject buyContents;
	public GameObject remainContents;	

	public UILabel remainTitleLabel;	
	public UILabel remainBucksDay;
	public UILabel remainBucksDayValue;
	public UILabel remainEnergyDayValue;
	public UILabel remainBucksDayInfo;	
	public UILabel remainPeriod;
	public UILabel remainPeriodValue;
	public UILabel remainFreePeriod;
	public UILabel remainFreePeriodValue;

	string strDD;
	string strHH;
	string strMM;
	string strSS;
	Player mPlayer;

	public void ChangeLang_Membership()
	{
		string strMembership =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.Information_2 );
		labLocalize[0].text = strMembership;
		labLocalize[1].text = strMembership;

		labLocalize[2].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.Buy30Day );
		labLocalize[3].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.Buy7Day );
		labLocalize[4].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.VIPInformation );
		labLocalize[5].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.VIPUseIndex1 );
		labLocalize[6].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.VIPSpeedUpInformation );
		labLocalize[7].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.VIPSpeedUpInformation );
		labLocalize[8].text =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.AutoPlus );

		string strTemp = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.VIPBenefits1 );
		string strTemp2 = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.BHook );
		string strTemp3 =  RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.VIPBenefits2 );
		// In the templates, # is the day count and @ is a second amount in VIPBenefits2. The
		// 30-day plan gets 30 and 100; the 7-day plan gets 7 and 50.
		labBenefit30_0.text = strTemp.Replace("#","30");
		labBenefit30_1.text =  strTemp3.Replace("#","30");
		labBenefit30_1.text =  labBenefit30_1.text.Replace("@","100");
		labBenefit30_2.text = strTemp2.Replace("#","30");
		labBenefit7_0.text = strTemp.Replace("#","7");
		labBenefit7_1.text =  strTemp3.Replace("#","7");
		labBenefit7_1.text =  labBenefit7_1.text.Replace("@","50");
		labBenefit7_2.text = strTemp2.Replace("#","7");

		remainTitleLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.RemainTitle );
		remainBucksDay.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.AutoItem );
		remainPeriod.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.Remain );
		remainFreePeriod.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.RemainFree );
		remainBucksDayInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership( (int)RF2UI_SystemFont.Type_Membership.AutoItemInfo );

		strDD = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(0);
		strHH = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
		strMM = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(2);
		strSS = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(3);
	}
	

	/// <summary>
	/// mPlayer is set in OpenPopup and again whenever the object becomes active, so Update always
	/// has a player.
	/// </summary>
	void OnEnable()
	{
		mPlayer = Player.Instance();
	}

	void OnDisable()
	{
		mPlayer = null;
	}
	
	/// <summary>
	/// Starts from the largest nonzero unit, shows at most three units and pads the later ones to
	/// two digits. For example, 1 day 3 h 5 m 40 s gives "1"+strDD+" 03"+strHH+" 05"+strMM, and 4 m
	/// 7 s gives "4"+strMM+" 07"+strSS.
	/// </summary>
	string GetTimeSpanString(System.TimeSpan time)
	{
		int days = time.Days;
		int hours = time.Hours;
		int minutes = time.Minutes;
		int seconds = time.Seconds;
		
		string strTime = string.Empty;
		
		if( days > 0 )
		{
			strTime = days.ToString() + strDD + string.Format(" {0:D2}",hours) + strHH + string.Format(" {0:D2}",minutes) + strMM;
		}
		else if( hours > 0 )
		{
			strTime = hours.ToString() + strHH + string.Format(" {0:D2}",minutes) + strMM;
		}
		else if( minutes > 0 )
		{
			strTime = minutes.ToString() + strMM + string.Format(" {0:D2}",seconds) + strSS;
		}
		else
		{
			strTime = seconds.ToString() + strSS;
		}
		return strTime;
	}
	
	void Update()
	{
		// remain is VipEndTime minus the current UTC milliseconds. For example, 90,000,000 ms
		// shows as 1 day 01 h 00 m. At zero or below, VIP is turned off through SetVip with the
		// free end time, and OpenPopup rebuilds the view.
		if( mPlayer.IsVIP )
		{
			long nowMilliSec = GotchaUI.UtcNowMilliseconds;
			long remain = mPlayer.VipEndTime - nowMilliSec;
			if( remain > 0  )
			{
				System.TimeSpan tsSpan = System.TimeSpan.FromMilliseconds(remain);
				remainPeriodValue.text = GetTimeSpanString(tsSpan);
			}
			else
			{
				RF2UI_Control.instance().MemberShipGrp.SetVip(false,0, mPlayer.VipFreeEndTime); 					
				OpenPopup();
			}
		}
		else
		{
			// A non-VIP player with the purchase view hidden, for example right after VIP ends, is
			// switched to it. Once that view is active this check stops calling OpenPopup.
			if( buyContents.activeSelf == false)
			{
				OpenPopup();
			}
		}
	}
	
	public void OpenPopup()
	{
		mPlayer = Player.Instance();

		ChangeLang_Membership();

		if( mPlayer.IsVIP )
		{
			buyContents.SetActive(false);
			bottomInfo.SetActive(false);
			remainContents.SetActive(true);

			// Daily amounts are shown times the remaining days; with 5 days this reads "100 x 5"
			// plus the day suffix.
			remainBucksDayValue.text = "100 x " + mPlayer.VipRemainDays + strDD;
			remainEnergyDayValue.text = mPlayer.VipEnergy.ToString() + " x " + mPlayer.VipRemainDays + strDD;
			// The free period is the time from VipEndTime to VipFreeEndTime; when there is none,
			// "-" is shown.
			long remainFreeTime = mPlayer.VipFreeEndTime - mPlayer.VipEndTime;
			if( remainFreeTime > 0 )
			{
				System.TimeSpan tsSpan = System.TimeSpan.FromMilliseconds(remainFreeTime);
				remainFreePeriodValue.text = GetTimeSpanString(tsSpan);
			}
			else
			{
				remainFreePeriodValue.text = "-";
			}
		}
		else
		{
			buyContents.SetActive(true);
			bottomInfo.SetActive(true);
			remainContents.SetActive(false);

			labPrice30.text = RechargePurchase.Instance.GetCashPrice(RechargePurchase.Id.CHARGEBUCKS_30);
			labPrice7.text = RechargePurchase.Instance.GetCashPrice(RechargePurchase.Id.CHARGEBUCKS_7);
		}
	

		goAutoBattleInfo.SetActive(false);

		this.gameObject.SetActive(true);
		
	}

	/// <summary>
	/// Works step by step: if the auto-battle info is open, only that panel closes, and the next
	/// call closes the popup.
	/// </summary>
	public void ClosePopup()
	{
		if(goAutoBattleInfo.activeSelf)
		{
			goAutoBattleInfo.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
		
		// notice 보여줄 기회를 가짐
		if( NoticeMgr.Instance().bEndNotice == false )
		{		
			NoticeMgr.Instance().nextNotice();
		}	
	}
	
	/// <summary>
	/// Unlike ClosePopup, this closes the whole popup even while the info panel is open.
	/// </summary>
	public void OnClickClose()
	{
		this.gameObject.SetActive(false);
		
		// notice 보여줄 기회를 가짐
		if( NoticeMgr.Instance().bEndNotice == false )
		{		
			NoticeMgr.Instance().nextNotice();
		}			
	}


	/// <summary>
	/// Index 0 buys the 30-day plan and index 1 the 7-day plan, matching labPrice30 and labPrice7.
	/// </summary>
	public void OnClickBuy30()
	{
		RF2UI_Control.instance().BuyMembership(0);

	}
	
	public void OnClickBuy7()
	{	
		RF2UI_Control.instance().BuyMembership(1);
	}

	
	public void OnClickAutoInfo()
	{
		goAutoBattleInfo.SetActive(true);
	}

	public void OnClickCloseInfo()
	{
		goAutoBattleInfo.SetActive(false);
	}

	/// <summary>
	/// OpenPopup checks IsVIP again, so a successful purchase switches to the remaining-time view.
	/// </summary>
	public void ChangePopupAfterBuy()
	{
		OpenPopup();
	}
}
