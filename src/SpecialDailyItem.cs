/*
 * Displays one reward day: Awake formats the day and count labels, SetSpecialDailyItem copies
 * another item's display into this one, and the two checker methods either play the reveal tweens
 * or dim the item.
 */
using UnityEngine;

public class SpecialDailyItem : MonoBehaviour
{
    public int          days;
    public int          count;
    public UILabel      dayLabel;
    public UISprite     rewardIcon;
    public UILabel      rewardCount;
    public UILabel      rewardName;
    public TweenAlpha   alphaTweener;
    public TweenScale   scaleTweener;

    void Awake()
    {
        // A zero days leaves dayLabel as set in the scene; a zero count hides the count label,
        // when one exists.
        if (days != 0)
            dayLabel.text = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(1),days);   // {0}Day Logged In

        if(count == 0)
        {   
            if(rewardCount != null)
                rewardCount.gameObject.SetActive(false);
        }
        else
        {
            if(rewardCount != null)
            {
                rewardCount.gameObject.SetActive(true);
                rewardCount.text = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetSpecialDaily(0),count); // x{0}
            }
        }

    }

    void OnEnable()
    {
    }

    public void SetSpecialDailyItem(SpecialDailyItem iteminfo)
    {
        dayLabel.text           = iteminfo.dayLabel.text;
        rewardIcon.spriteName   = iteminfo.rewardIcon.spriteName;
        rewardIcon.width        = iteminfo.rewardIcon.width;
        rewardIcon.height       = iteminfo.rewardIcon.height;

        count = iteminfo.count;
        // With a nonzero count, the count text is appended to the name after a space; otherwise
        // the name is copied alone.
        if(count == 0 || iteminfo.rewardCount == null)
        {
            rewardName.text = iteminfo.rewardName.text;
        }
        else
        {
            rewardName.text = iteminfo.rewardName.text + " " + iteminfo.rewardCount.text;
        }
    }

    void EnableChecker()
    {
        alphaTweener.gameObject.SetActive(true);
        alphaTweener.PlayForward();
        scaleTweener.PlayForward();
        // Clearing aniDone makes SpecialDaily.OnBackKey swallow the back key while the reveal
        // plays.
        SpecialDaily.Instance.aniDone = false;
    }

    void SetAlreadyChecker()
    {
    rewardIcon.color = Color.black;
    dayLabel.alpha = 0.5f;
    rewardName.alpha = 0.5f;

    if(rewardCount != null)
        rewardCount.alpha = 0.5f;

    // Drops any finish callbacks registered on the scale tween, then shows the alpha tween's
    // object without playing it.
    scaleTweener.onFinished.Clear();
    alphaTweener.gameObject.SetActive(true);
    }

}
