/*
 * Shows a membership button or, while the player is a VIP, a remaining-time panel refreshed every
 * frame. SetVip writes the paid and free end times into the Player, and CheckTime downgrades the
 * player through SetVip as those times pass. ChangeLang caches the day, hour, minute and second
 * suffixes used by the time label, and Start runs it.
 */
using UnityEngine;

public class MemberShipMgr : MonoBehaviour {

    public GameObject sprMembershipBtn;
    public UISprite sprMebershipRemain;
	public UILabel labRemainTime;
    public UILabel labNoMemberTxt;
    public UILabel labTapTxt;

    string strDD;
    string strHH;
    string strMM;
    string strSS;

    public bool SetAutoOn = false;

    public void ChangeLang()
    {
        strDD = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(0);
        strHH = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(1);
        strMM = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(2);
        strSS = RF2UI_Control.instance().m_SourceTextData.Get_TimeName(3);
        labNoMemberTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(16);
        labTapTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetMembership(17);
    }

    void Start()
    {
        ChangeLang();
    }

    void Update()
    {
        if (Player.Instance().IsTotalVIP)
        {
            CheckTime();
        }
    }

    public void ShowMembership(bool isShow)
    {
        gameObject.SetActive( isShow );
        SetViewObj();
    }

    private void SetViewObj()
    { 
        if( Player.Instance().IsTotalVIP  )
        {
            sprMembershipBtn.gameObject.SetActive( false );
            sprMebershipRemain.gameObject.SetActive( true );
            CheckTime();
        }
        else
        {
            sprMembershipBtn.gameObject.SetActive( true );
            sprMebershipRemain.gameObject.SetActive( false );
        }
    }

    //맴버쉽
	public void SetVip(bool isMember, long endTime, long freeEndTime)
	{
        Player player = Player.Instance();
		player.IsVIP = isMember;
		player.VipEndTime = endTime;
        player.VipFreeEndTime = freeEndTime;
        // The free flag is true only while freeEndTime is later than now in UTC milliseconds.
        player.IsFreeVIP = (freeEndTime - GotchaUI.UtcNowMilliseconds) > 0;

        SetViewObj();
	}

    private void CheckTime()
    {
        Player player = Player.Instance();

        long curTime = GotchaUI.UtcNowMilliseconds;
        long vipTime = player.VipEndTime - curTime;
        long freeVipTime = player.VipFreeEndTime - curTime;

        // When free time ends after paid time, the extra is added: paid ending in 2 hours and free
        // in 5 shows 5 hours.
        if (vipTime >= 0)
        {
            if (player.VipFreeEndTime > player.VipEndTime)
            {
                vipTime += player.VipFreeEndTime - player.VipEndTime;
            }
            SetRemainTimeLabel( vipTime );
        }
        else if (freeVipTime > 0)
        {
            SetRemainTimeLabel(freeVipTime);
            // Clearing the paid flag here keeps the free end time, and the IsVIP check makes it
            // run once.
            if (player.IsVIP)
            {
                SetVip(false, 0, player.VipFreeEndTime);
            }
        }
        else
        {
            // Both expired: SetVip clears membership, and SetViewObj then picks the view from
            // IsTotalVIP.
            SetVip(false, 0, 0);
        }
    }

    private void SetRemainTimeLabel( long milli )
    {
        System.TimeSpan time = System.TimeSpan.FromMilliseconds(milli);
        int day = time.Days;
        int hour = time.Hours;
        int min = time.Minutes;
        int sec = time.Seconds;

        string vipRemainTime = string.Empty;

        // Only the two largest units are shown, e.g. 90061000 ms (1 day, 1 h, 1 min, 1 s) gives 1
        // day 01 hours 01 minutes; seconds drop out.
        if (day > 0)
        {
            vipRemainTime = day + strDD + string.Format(" {0:D2}", hour) + strHH + string.Format(" {0:D2}", min) + strMM;
        }
        else if (hour > 0)
        {
            vipRemainTime = hour + strHH + string.Format(" {0:D2}", min) + strMM;
        }
        else if (min > 0)
        {
            vipRemainTime = min + strMM + string.Format(" {0:D2}", sec) + strSS;
        }
        else
        {
            vipRemainTime = sec + strSS;
        }

        labRemainTime.text = vipRemainTime;
    }
}
