/*
 * Runs the full-screen fade around scene loads. StartFadeOut blocks UI input, fades sprBg to
 * opaque and then asks GameMain to change scene. StartFadeIn later fades the sprite out, destroys
 * this object, unblocks input and opens any pending PVP or time-attack result popup. When leaving
 * a non-battle map for a battle map, the fade-out first plays a line effect and a camera zoom. The
 * direction flags stored by StartFadeOut also set the fade-in wait, so both calls must reach the
 * same instance.
 */
using System.Collections;
using UnityEngine;

public class LoadingFade : MonoBehaviour
{
	public UISprite	sprBg;
	
	bool	bEndFadeOut		= false;
	bool	bStartFadeIn	= false;

    bool    m_bIsFromBattleMap = false;
    bool    m_bIsToBattleMap = false;

	private static LoadingFade inst = null;
	
	/// <summary>
	/// Finds the scene's LoadingFade on first use and caches it in the static field; while none
	/// exists it returns null and searches again on the next call.
	/// </summary>
	public	static LoadingFade Instance()
	{
		if (inst == null)
		{
			inst = FindObjectOfType(typeof(LoadingFade)) as LoadingFade;
		}
		
		return inst;
	}
	
    void Start ()
	{
		RF2UI_Control.instance().bLoadingFadeOn = true;	
	}	
	
	public void StartFadeOut(bool isFromBattleMap, bool isToBattleMap)
	{
		RF2UI_Control.instance().BlockCollider(true);
		
		GameMain.Instance().LoadingEnd		= false;
		
		bEndFadeOut							= false;
		bStartFadeIn						= false;

        m_bIsFromBattleMap                  = isFromBattleMap;
        m_bIsToBattleMap = isToBattleMap;
		
        StartCoroutine(FadeOut());
	}
	
	public void StartFadeIn()
	{
		bStartFadeIn						= true;		
        StartCoroutine(FadeIn());
	}

    IEnumerator FadeOutToBattle()
    {
        yield return null;

        SelectMapPanel.Instance().StartBgCameraZoomIn();
        TweenAlpha.Begin(sprBg.gameObject, 0.3f, 1.0f);

        yield return new WaitForSeconds(0.35f);

        GameMain.Instance().ChangeSceneAfterFadeOut();
     
    }
	
	IEnumerator FadeOut()
	{
        // Only the map-to-battle direction plays the line effect and zoom; the 0.05 s wait lets
        // the effect appear before the zoom starts.
        if (!m_bIsFromBattleMap && m_bIsToBattleMap)
        {            
            RF2UI_Control.instance().VFX_FadeOutLine.SetActive(true);

            yield return new WaitForSeconds(0.05f);
            
            SelectMapPanel.Instance().StartBgCameraZoomIn();

            // For an ordinary battle the UI hides now; for a battle quest it hides only once the
            // screen is fully covered, further below.
            if (!RF2UI_Control.instance().m_bIsBattleQuest)
            {
                RF2UI_Control.instance().HideUIAtFade();
            }

            yield return new WaitForSeconds(0.3f);
        }

        yield return null;
		
	    sprBg.alpha = 0f;
        TweenAlpha.Begin(sprBg.gameObject, 0.3f, 1.0f);
		
		// 0.35 s outlasts the 0.3 s alpha tween, so the scene changes only after the screen is
		// opaque.
		yield return new WaitForSeconds(0.35f);

        if (!m_bIsFromBattleMap && m_bIsToBattleMap && RF2UI_Control.instance().m_bIsBattleQuest)
        {
            RF2UI_Control.instance().HideUIAtFade();
        }

        GameMain.Instance().ChangeSceneAfterFadeOut();
        
	}
	
	IEnumerator FadeIn()
	{
        yield return null;

        RF2UI_Control.instance().VFX_FadeOutLine.SetActive(false);
		
		sprBg.alpha = 1f;
		TweenAlpha.Begin(sprBg.gameObject, 0.25f, 0f);
		
        // Holds the screen after the 0.25 s fade: 0.6 s when entering a battle map, 0.4 s
        // otherwise.
        if (m_bIsToBattleMap)
            yield return new WaitForSeconds(0.6f);
        else
            yield return new WaitForSeconds(0.4f);

        // Destroy takes effect at the end of the frame, so the code after it still runs.
        Object.Destroy(gameObject);

        RF2UI_Control.instance().BlockCollider(false);
        // PVP 결과 출력
        if (RF2UI_Control.instance().rival_Manager.OpenAfterLoading)
        {
            Player.Instance().RestoreUseItem();

            // The flag is cleared before the popup opens, so each result is shown once per load.
            RF2UI_Control.instance().rival_Manager.OpenAfterLoading = false;
            if (RF2UI_Control.instance().rival_Manager.IsFriendBattle)
                Friend_Panel.Instance.OpenFriendPanel();
            else
            {
                RF2UI_Control.instance().rival_Manager.ShowRivalPopup();
            }
        }

        // 타임 어택 결과 출력 

        if (RF2UI_Control.instance().timeAttack_Manager.OpenAfterLoading)
        {
            Player.Instance().RestoreUseItem();

            RF2UI_Control.instance().timeAttack_Manager.OpenAfterLoading = false;
            RF2UI_Control.instance().popup_control.OpenTimeAttackPopup();
        }
		
		RF2UI_Control.instance().bLoadingFadeOn = false;	
	}
	
	/// <summary>
	/// True only once the fade-out is marked ended and before StartFadeIn has been called.
	/// </summary>
	public bool isPossFadeIn()
	{
		if (bEndFadeOut == true 
			&& bStartFadeIn == false)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public bool isEndFadeOut()
	{
        return bEndFadeOut;
	}
}
