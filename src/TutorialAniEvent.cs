/*
 * Relays animation events to TutorialMgr: the animation finish, reel press and release, and
 * put-on-up start and end each forward one call.
 */
using UnityEngine;

public class TutorialAniEvent : MonoBehaviour
{
    private void OnFinishAni()
    {
        TutorialMgr.Instance().OnFinishTutoAni();
    }

    public void PressReel()
    {
        TutorialMgr.Instance().SetPressRell(true);
    }

    public void ReleaseReel()
    {
        TutorialMgr.Instance().SetPressRell(false);
    }

    public void InitPutOnUp()
    {
        TutorialMgr.Instance().InitPuOnUpAni();
    }

    public void EndPuOnUp()
    {
        TutorialMgr.Instance().EndPuOnUpAni();
    }
}
