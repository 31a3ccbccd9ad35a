/*
 * Replays the assigned NGUI tweens from their start each time the object is enabled, and plays a
 * sound stab for one named object. ShowOff ends the effect, runs a follow-up action chosen by the
 * object's name and then deactivates the object.
 */
using UnityEngine;


public class TweenAniEvent : MonoBehaviour
{
  public TweenAlpha[] TweenA;
  public TweenScale[] TweenS;
  public TweenPosition[] TweenP;
  public TweenColor[] TweenC;
  
  public AudioClip[] _SFXclip;
  private float _SFXvol;
  
  void OnEnable()
  {
	  // Null entries in each tween array are skipped.
	  for(int i = 0; i < TweenA.Length; ++i)
	  {
		  if(TweenA[i] != null)
		  {
			TweenA[i].ResetToBeginning();
			TweenA[i].PlayForward();
		  }
	  }
	  
	  for(int i = 0; i < TweenS.Length; ++i)
	  {
		  if(TweenS[i] != null)
		  {
			TweenS[i].ResetToBeginning();
			TweenS[i].PlayForward();
		  }
	  }

	  for(int i = 0; i < TweenP.Length; ++i)
	  {
		  if(TweenP[i] != null)
		  {
			TweenP[i].ResetToBeginning();
			TweenP[i].PlayForward();
		  }
	  }
      if (null != TweenC)
      {
          for (int i = 0; i < TweenC.Length; ++i)
          {
              if (TweenC[i] != null)
              {
                  TweenC[i].ResetToBeginning();
                  TweenC[i].PlayForward();
              }
          }
      }
      
    // Volume is read from settings on every enable. The stab uses the first clip after a 0.1
    // second delay, so _SFXclip needs at least one entry for that object.
    if(_SFXclip != null && SettingData.Instance() != null)
    {
        _SFXvol = SettingData.Instance().soundVolume;
		switch(gameObject.name)
		{
			case "Sucess_grp_new":
				iTween.Stab(gameObject,  iTween.Hash("delay", 0.1f, "audioclip", _SFXclip[0], "pitch", 1.0f, "volume", _SFXvol));
			break;
		}			
    }
  }
  
  /// <summary>
  /// The success group stops iTween and drops its AudioSource, and the hook prompt triggers the
  /// flick action. The swipe prompt advances tutorial 1 only while that tutorial is playing.
  /// </summary>
  public void ShowOff()
  {
	switch(gameObject.name)	  
	{
		case "Sucess_grp_new":
			iTween.Stop(gameObject);
			if(null != gameObject.GetComponent<AudioSource>())
			{
				Destroy(gameObject.GetComponent<AudioSource>());
			}
		break;
		case "SetTheHook_grp_new":
			RF2UI_Control.instance().ShowFlickAction();
		break;
		case "Swipe_v01":
			if(TutorialMgr.Instance().IsPlayingTutorial(1))
			{
				TutorialMgr.Instance().NextStep();
			}
		break;
	}
    // Runs after every case, so this object is hidden whatever its name.
    gameObject.SetActive(false);
  }
  
}
