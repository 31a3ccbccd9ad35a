/*
 * Fills one inbox mail row: a title chosen from the message type, an optional item subtitle with
 * star grade, a remaining-time label and a reward icon. SetReward and SetPindex also write the
 * reward type, amount and mail index into the attached InboxPindex, and SetButtonTarget points the
 * row's receive button at a handler, so the caller sets all of these on each new row before the
 * player can press receive.
 */
using System;
using UnityEngine;
//우편함에 들어가는 메일템
public class MailItem : MonoBehaviour {
	//메세지의 타이틀

	public UILabel labTitle;
   
    public UILabel labSub;

	public UILabel labExpire;

	public RewardIconMgr rewardMgr;

	public InboxPindex inboxPindex;

	public UIButtonMessage receiveButtonMsg;

	public void SetMessageType(int msgType)
	{
		// Types 11 to 40 share one template whose "#" becomes msgType minus 10, so type 13 reads
		// as number 3.
		if (msgType >= 11 && msgType <= 40)
		{
			// #번 경품 이벤트 당첨 보상
			string title = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (20);
			title = title.Replace("#", (msgType - 10).ToString());
			this.labTitle.text = title;
		}
		else
		{
            #region multi-languege
			// Types 1 to 10 map to text keys 10 to 19 in order; 51 to 66 map to keys 23 to 38
			// except that 52, 53 and 54 use 25, 26 and 24. Any other type leaves the title
			// unchanged.
			switch (msgType) {
			case 1:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox(10);
				break;
			case 2:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (11);
				break;
			case 3:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (12);
				break;
			case 4:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (13);
				break;
			case 5:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (14);
				break;
			case 6:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (15);
				break;
			case 7:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (16);
				break;
			case 8:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (17);
				break;
			case 9:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (18);
				break;
			case 10:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (19);
				break;
			case 51:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (23);
				break;
			case 52:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (25);
				break;
			case 53:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (26);
				break;
			case 54:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (24);
				break;
			case 55:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (27);
				break;
			case 56:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (28);
				break;
			case 57:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (29);
				break;
			case 58:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (30);
				break;
			case 59:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (31);
				break;
			case 60:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (32);
				break;
			case 61:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (33);
				break;
			case 62:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (34);
				break;
			case 63:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (35);
				break;
			case 64:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (36);
				break;
			case 65:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (37);
				break;
			case 66:
				this.labTitle.text = RF2UI_Control.instance().m_UI_SystemFont.GetInBox (38);
				break;
			}
            #endregion
		}
	}

	/// <summary>
	/// Ids from 100 to 399 are rods, lines and lures by hundreds and get a subtitle of name plus
	/// stars; any other id hides the subtitle. Either way the id and amount are stored in
	/// InboxPindex.
	/// </summary>
	public void SetReward(int reward_id, int reward_value)
	{
		rewardMgr.SetIcon (reward_id, reward_value);
        if (reward_id >= 100 && reward_id < 400)
        {
            string itemname = "";
            int grade = 0;
            if (reward_id >= 100 && reward_id < 200) {
                //rod
                RodData rod = Player.Instance ().Inventory.GetRodDataFromID (reward_id);
                itemname = RF2UI_Control.instance ().m_UI_SystemFont.GetRodName (reward_id);
                grade = Player.Instance ().Inventory.GetRodDataFromID (reward_id).RodGrade;
            } else if (reward_id >= 200 && reward_id < 300) {
                //line
                itemname = RF2UI_Control.instance ().m_UI_SystemFont.GetLineName (reward_id);
                grade = Player.Instance ().Inventory.GetLineDataFromID (reward_id).LineGrade;
            } else if (reward_id >= 300 && reward_id < 400) {
                //lure
                itemname = RF2UI_Control.instance ().m_UI_SystemFont.GetLureName (reward_id);
                grade = Player.Instance ().Inventory.GetLureDataFromID (reward_id).LureGrade;
            }

            // One star per grade level, e.g. grade 3 gives " (★★★)" and grade 0 gives " ()".
            string reward_grade = " (";
            for (int i = 0; i < grade; i++) {
                reward_grade += "★";
            }
            reward_grade += ")";

            this.labSub.text = itemname + reward_grade;
            this.labSub.gameObject.SetActive(true);
        }
        else
        {
            this.labSub.gameObject.SetActive(false);
        }

		//info data send
		inboxPindex.rewardItemType = reward_id;
		inboxPindex.rewardItemAmount = reward_value;

	}

	/// <summary>
	/// expTime goes unchanged to GlobalData.GetRemainTime, which produces the displayed text.
	/// </summary>
	public void SetExpireTime(long expTime)
	{
		labExpire.text = GlobalData.Instance ().GetRemainTime (expTime);
	}

	public void SetPindex(long pIndex)
	{
		inboxPindex.pIndex = pIndex;
	}

	/// <summary>
	/// The receive button will call the method named fName on _target when clicked.
	/// </summary>
	public void SetButtonTarget(GameObject _target, string fName)
	{
		receiveButtonMsg.target = _target;
		receiveButtonMsg.functionName = fName;
	}
}
