/*
 * Game state that shows reward window 0 with a sound, waits until no popup is shown, then returns
 * to idle. On exit it re-enables the lure and resumes the camera and rod.
 */
using UnityEngine;

public class cSystemReward : GameSystem
{
    public cSystemReward() { }

    public override void Start()
    {
        Debug.Log("Reward Start");
        RF2UI_Control.instance().popup_control.ShowRewardWindow(0);
        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Reward, false);
    }

    public override void Update()
    {
        // Checked every frame, so closing the window moves the game to idle.
        if (!RF2UI_Control.instance().popup_control.IsPopupShow)
        {
            StateManager.Instance().ChangeState(eState.state_Idle);
        }
    }

    public override void End(eState nextState)
    {
        LureManager.Instance().EnableObject();
        CameraManager.Instance().Resume();
        RodManager.Instance().Resume();
    }

    public override void TouchEnded(Touch touch)
    {

    }
}
