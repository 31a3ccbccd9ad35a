/*
 * Sets up a notice popup's buttons: one of two button groups, localized captions, and the handler
 * each button calls on a given target.
 */
using UnityEngine;

public class NoticeItem : MonoBehaviour {
    public TweenScale Tween_scale_panel;
    public UIScrollView mScrollView;

	public UITexture mNoticeTexture;

	public UIButtonMessage[] btn_message;
    public GameObject[] Btn_Grp;
    public UILabel[] mLabelButton;

	public UILabel labTerm;

	public GameObject goNoMore;
	public GameObject goCheck;

    public void SetButton(int kind, GameObject _target )
    {
        // Kind 0 shows group 0 and makes the notice image unclickable; any other kind shows group
        // 1 and enables the image's collider so it takes clicks.
        if ( kind == 0 )
        {
            Btn_Grp[0].SetActive( true );
            Btn_Grp[1].SetActive( false );

			mNoticeTexture.GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_Grp[0].SetActive( false );
            Btn_Grp[1].SetActive( true );
			mNoticeTexture.GetComponent<Collider>().enabled = true;
        }

        mLabelButton[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Close");
        mLabelButton[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Close");
        mLabelButton[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Nomore");
        mLabelButton[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("Notice_Go");

		// All five buttons share _target; 0 and 1 call OnClickClose, 2 and 4 OnClickNotice, 3
		// OnClickNoMorreToday, so btn_message needs five entries and mLabelButton four.
		btn_message[0].target = _target;
		btn_message[1].target = _target;
		btn_message[2].target = _target;
		btn_message[3].target = _target;
		btn_message[4].target = _target;

		btn_message[0].functionName = "OnClickClose";
		btn_message[1].functionName = "OnClickClose";
		btn_message[2].functionName = "OnClickNotice";
		btn_message[3].functionName = "OnClickNoMorreToday";
		btn_message[4].functionName = "OnClickNotice";
	}
    
	public void SetNoMoreTodayCheck(bool isCheck)
    {
        goCheck.SetActive(isCheck);
    }
}
