/*
 * Advances the tutorial when an animation ends: the GameObject's name picks which tutorials may be
 * stepped, and a matching running tutorial gets NextStep.
 */
using UnityEngine;

public class AniEvnet : MonoBehaviour 
{
    public void OnFinishAni()
    {
        // Any other object name does nothing, so renaming the object silently stops the tutorial
        // from advancing.
        switch (name)
        {
            case "QuestInfo":
                if (TutorialMgr.Instance().IsPlayingTutorial(0) ||
                    TutorialMgr.Instance().IsPlayingTutorial(10))
                    TutorialMgr.Instance().NextStep();
                break;
            case "Result":
                if (TutorialMgr.Instance().IsPlayingTutorial(1))
                    TutorialMgr.Instance().NextStep();
                else if (TutorialMgr.Instance().IsPlayingTutorial(2))
                    TutorialMgr.Instance().NextStep();
                else if (TutorialMgr.Instance().IsPlayingTutorial(3))
                    TutorialMgr.Instance().NextStep();
                break;
        }
    }
}
