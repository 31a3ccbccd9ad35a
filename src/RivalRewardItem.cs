/*
 * One row of the rival reward table, filled from the reward info the rival manager returns for an
 * index. A row is either a league header, with league icon, background color, name and rank range,
 * or a reward line with rank range and reward count. SetInfo turns on one of the two groups and
 * turns off the other.
 */
using UnityEngine;

public class RivalRewardItem : MonoBehaviour
{
    public UISprite sprRewardLeagueIcon;

    public UILabel labRank;

    public GameObject rewardIconBucks;
    public GameObject rewardIconCoins;
    public UILabel labRewardCount;

    public GameObject goRewardInfo;
    public GameObject goLeagueInfo;
    
    public UISprite sprBg;
    public UILabel labLeagueName;
    public UILabel labLeagueRank;
    public UISprite sprLeagueIcon;
    
    /// <summary>
    /// Indexed by groupID, so group IDs must lie from 0 to 4.
    /// </summary>
    Color[] bgColor = new Color[]{   new Color(211 / 255f, 98 / 255f, 236 / 255f),
                                    new Color(255 / 255f, 223 / 255f, 94 / 255f),
                                    new Color(195 / 255f, 195 / 255f, 195 / 255f),
                                    new Color(255 / 255f, 201 / 255f, 114 / 255f),
                                    new Color(137 / 255f, 229 / 255f, 255 / 255f)};

    public void SetInfo(int index)
    {
        RivalRewardData reward = RF2UI_Control.instance().rival_Manager.getRewardInfo(index);

        if (reward.IsLeagueInfo)
        {
            goRewardInfo.SetActive(false);
            goLeagueInfo.SetActive(true);

            sprLeagueIcon.spriteName = "ico_rival_g" + reward.groupID;
            // League names come from rival string 6 plus groupID, e.g. group 2 reads GetRival(8).
            labLeagueName.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival((6+reward.groupID));
            sprBg.color = bgColor[reward.groupID];

            // Equal start and end ranks show a single rank without a range.
            if (reward.stRank != reward.endRank)
            {
                // An endRank of 0 marks an open-ended range, shown as the start rank followed by a
                // tilde.
                if (reward.endRank == 0)
                {
                    labLeagueRank.text    = RF2UI_Control.instance().m_UI_SystemFont.GetRival(16) + "  " +   RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.stRank.ToString()) + " ~";
                    labLeagueName.text += " " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(17);
                }
                else
                {
                    labLeagueRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(16) + "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.stRank.ToString()) + " ~ " +  
                                            RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.endRank.ToString());

                    // The rank count divided by MaxUserByGroup with integer division, e.g. ranks 1
                    // to 100 with 50 per group gives 2.
                    int peopleNum = (reward.endRank - reward.stRank + 1)  / RF2UI_Control.instance().rival_Manager.MaxUserByGroup;
                    string strNum = "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(15).Replace("@", peopleNum.ToString());
                    labLeagueName.text += strNum;
                }
            }
            else
            {
                // Each rank number replaces the @ placeholder in rival string 2.
                labLeagueRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(16) + "  " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.stRank.ToString());
            }
        }
        else  // 보상  
        {
            goLeagueInfo.SetActive(false);
            goRewardInfo.SetActive(true);

            sprRewardLeagueIcon.spriteName = "ico_rival_g" + reward.groupID;
            // MakePixelPerfect sizes the widget to the new sprite's native pixel size.
            sprRewardLeagueIcon.MakePixelPerfect();

            if (reward.stRank != reward.endRank)
                labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.stRank.ToString()) + " ~ " + RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.endRank.ToString());
            else
                labRank.text = RF2UI_Control.instance().m_UI_SystemFont.GetRival(2).Replace("@", reward.stRank.ToString());

            // A zero count hides the reward label; rerawdID 901 picks the bucks icon and any other
            // ID picks the coins icon.
            if (reward.rewardCount == 0)
                labRewardCount.gameObject.SetActive(false);
            else
            {
                if (reward.rerawdID == 901)
                {
                    rewardIconBucks.SetActive(true);
                    rewardIconCoins.SetActive(false);
                }
                else
                {
                    rewardIconBucks.SetActive(false);
                    rewardIconCoins.SetActive(true);
                }
                labRewardCount.text = "X " + reward.rewardCount;
                labRewardCount.gameObject.SetActive(true);
            }
        }
    }
}
