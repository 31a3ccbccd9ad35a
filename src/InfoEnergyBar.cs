/*
 * Displays the player's energy, the energy cost of the selected map and an optional hot-time
 * countdown on NGUI labels. Update calls SetInfo every frame, so the labels follow the Player
 * singleton while the bar is active. Show turns the whole bar on or off and fills in the cost
 * label, and OnClickPlusBtn opens the recharge view.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class InfoEnergyBar : MonoBehaviour
{
    Player mPlayer;

    public UILabel lb_ticketCount, lb_ticketTimer;
    public UILabel lb_spendEnergyValue;

    public GameObject goHotTime;
    public UILabel labHotTmeRemainTime;
    public UILabel labHotTimeEnergy;

    /// <summary>
    /// Holds the cost last written to lb_spendEnergyValue. SetInfo rewrites that label only when
    /// the looked-up cost differs from this value.
    /// </summary>
    int m_iCurrentSpendEnergy;      // 에너지 소모량 파악

    void Update()
    {
        SetInfo(false);
    }

    public void SetInfo(bool isInit)
    {
        // 에너지 소모량 파악
        if (isInit)
        {
            // Resetting to 0 makes the comparison below see a change and redraw the cost label,
            // unless the cost itself is 0.
            m_iCurrentSpendEnergy = 0;
        }

        if (mPlayer == null) mPlayer = Player.Instance();

        int iEnergy = (int)mPlayer.Energy;

        // Below the cap, the timer label shows the refill time string and the count shows the raw
        // value. For example, 20 energy with a cap of 30 gives "20/30".
        if (iEnergy < mPlayer.MaxEnergy)
        {
            string s = Player.Instance().EnergyCheckTime;
            lb_ticketTimer.text = s;
            lb_ticketCount.text = iEnergy + "/" + mPlayer.MaxEnergy;
        }
        else
        {
            if ((int)mPlayer.Energy > 9999)
            {
                mPlayer.Energy = 9999;
            }
            // Energy over the cap is shown as a surplus. With 35 energy and a cap of 30 the timer
            // reads "+ 5" and the count stays "30/30". Exactly 30 reads "MAX".
            int remainTime = iEnergy - mPlayer.MaxEnergy;

            if (remainTime == 0)
                lb_ticketTimer.text = "MAX";
            else
                lb_ticketTimer.text = "+ " + remainTime;
            lb_ticketCount.text = mPlayer.MaxEnergy.ToString() + "/" + mPlayer.MaxEnergy.ToString();
        }

        // 에너지 소모량 파악
        if (m_iCurrentSpendEnergy != RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode])
        {
            m_iCurrentSpendEnergy = RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode];
            lb_spendEnergyValue.text = "-" + m_iCurrentSpendEnergy.ToString();
        }

        // The hot-time group is optional. When it is assigned, it is visible only while
        // HotTimeEndTime is positive.
        if (goHotTime != null)
        {
            if (mPlayer.HotTimeEndTime > 0)
            {
                goHotTime.SetActive(true);
                labHotTmeRemainTime.text = GlobalData.Instance().getReminTimeMMSSWithTxt(mPlayer.HotTimeEndTime);
                labHotTimeEnergy.text = "-" + mPlayer.HotTimeHotEnergy.ToString();
            }
            else
            {
                goHotTime.SetActive(false);
            }
        }
    }

    public void OnClickPlusBtn()
    {
        RF2UI_Control.instance().ShowRechargeEnergy();
    }

    public void Show(bool isShow)
    {
        // The bar stays hidden when NoUIBattle is set, even if isShow is true.
        if (isShow && !RF2UI_Control.instance().NoUIBattle)
        {
            // 에너지 소모량 파악
            m_iCurrentSpendEnergy = RF2UI_Control.instance().spendEnergy[RF2UI_Control.instance().selectMapControl.SpendEnergyCode];
            // Writes the cost directly so the label is right as soon as the bar appears. Because
            // the cache now matches, SetInfo skips redrawing it.
            lb_spendEnergyValue.text = "-" + m_iCurrentSpendEnergy.ToString();

            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
