/*
 * Drives the on-screen fishing reel. One finger touching inside the reel's box grabs it, and while
 * the reel is held (or under VIP auto) Update winds it every frame. The wind speed ramps up during
 * battle, or runs at a fixed fast rate in power mode. ReelSkin does all the drawing, so every
 * visual change goes through reelSkin. Touch events arrive from TouchManager through the
 * TouchObject methods once ReelEnable(true) registers the object. The same per-frame pass also
 * turns vertical finger movement into slider distance and into a cancel gesture for the crazy
 * indicator.
 */
using UnityEngine;
public class ReelControl : MonoBehaviour, TouchObject
{
    public ReelSkin reelSkin;

    /// <summary>
    /// Used as a half-extent in CheckTouch, so the hit box is 720 by 720 around the reel; width
    /// also sets the reference point for the grab angle.
    /// </summary>
    private const float width = 360f;
    private const float height = 360f;

    private Vector2 pivot;
    private Vector3 reelPos;

    private int sndChannel = -1;
    /// <summary>
    /// Finger that owns the reel; Moved and Ended events from other fingers are ignored.
    /// </summary>
    private int fingerId = -1;

    private bool touchBegin = false;
    private Vector2 touchPosition;
    private Vector2 curtouchPosition;
    private bool bEnable = false;
    /// <summary>
    /// Running wind angle in degrees; it grows by the per-frame step in AutoWindReel and
    /// AutoWindFever and is cleared only when the reel is disabled.
    /// </summary>
    private float rotateAngle = 0;

    private int reelState = 0;
    // Values of ReelState: 0 idle, 1 held, 2 winding.
    public static class ROLL_STATE { public const int ROTATE = 2; }
    /// <summary>
    /// Set once the release sound starts so that ReleaseReel does not restart it; the next grab
    /// stops the sound and clears the flag.
    /// </summary>
    private bool releaseSnd = false;

    private bool bAutoReelTouch = false;
    /// <summary>
    /// Seconds per full turn for AutoWindReel; reset to autoStartSpeed on grab and shrunk toward
    /// 0.2 during battle.
    /// </summary>
    private float fAutoReelTime;

    private bool bPowerMode = false;

    private float reelScale = 1;

    private bool bVipAuto = false;
    private bool bAutoRelease = false;

    private Vector3 SliderTouchPos;
    private bool isPressSlide;
    /// <summary>
    /// -9999999 is a sentinel meaning no Y sample yet, so CheckSlide stores the first sample
    /// instead of sending a delta.
    /// </summary>
    private float beforeY = -9999999f;
    private float nowY;

    private BattleSliderEvent battleSliderEvent;

    private Vector3 CrazyTouchPos;
    private bool isPressCrazy;
    /// <summary>
    /// Same sentinel as beforeY, used for the crazy-cancel gesture.
    /// </summary>
    private float CrazybeforeY = -9999999f;
    private float CrazyNowY;

    bool bAutoReel = true;
    const bool bAutoFever = true;

    float autoStartSpeed = 0.5f;
	/// <summary>
	/// Fever winding makes 6 full turns per second, which is 2160 degrees per second.
	/// </summary>
	float fAutoFeverSpeed = 6f;


    public float RotateAngle { 
        get { 
            return rotateAngle; 
        } 
    }

    public int ReelState { 
        get { 
            return reelState; 
        } 
    }

    void Awake()
    {	
        // Caches the scene position so that ShowReel can put the reel back after HideReel shifts
        // it.
        reelPos = transform.position;
    }

    void Start()
    {
        // Applies the saved position and scale before any touch arrives; both indicators start
        // hidden.
        SettingData setting = SettingData.Instance();
        SetReelPos(setting.reelPosX, setting.reelPosY);
        reelScale = setting.reelScale;
        transform.localScale = Vector3.one * reelScale;
        BattleUI.Instance().Touch_indicator.SetActive(false);
        BattleUI.Instance().Reel_Spin_Indicate.SetActive(false);
    }

    void Update()
    {
        // Normal auto-wind and fever wind exclude each other on bPowerMode. CheckSlide runs every
        // frame regardless, so slider tracking can reset when the finger lifts.
        if (bAutoReel && !bPowerMode) 
        {
            if (bAutoReelTouch || bVipAuto) 
            {
                AutoWindReel();
            }
        }
		if (bPowerMode) 
		{
            AutoWindFever();
        }

        CheckSlide();
    }

    public void ReelEnable(bool enable, bool isHide)
    {
        if (enable)
        {
            // bEnable is set before ShowReel because SetAlpha inside it returns early while the
            // reel is disabled.
            bEnable = enable;
            TouchManager.AddObject(this, "ReelControl-ReelEnable");
            ShowReel();
            touchBegin = false;
            bAutoReelTouch = false;
            reelState = 0;
        }
        else
        {
			//맺힌게 초기화안되는 경우를 대비해 엔드타임설정.
			TouchEndReel ();
            // TouchEndReel above returns early once bEnable is false, so it has to run before this
            // assignment.
            bEnable = enable;
            TouchManager.DeleteObject(this, "ReelControl-ReelEnable");
            RotateReset();
            rotateAngle = 0f;
            if(isHide)
                HideReel();
        }
    }	

	public void SetReelPos(float x, float y)
	{
		// Only x and y are replaced, and z keeps the value cached in Awake. Updating reelPos also
		// changes where ShowReel later restores the reel.
		reelPos.x = x;
		reelPos.y = y;
		transform.position = reelPos;
	}

	private void ShowReel()
	{
		transform.position = reelPos;
		SetAlpha(0.3f);
        reelSkin.SetReelEnable(true);
	}

	private void HideReel()
	{
        SetAlpha(0.3f);
        // Shifts the reel 650 units right from its current spot; ShowReel undoes this by restoring
        // the absolute reelPos, not by translating back.
        transform.Translate(650f, 0f, 0f);
        reelSkin.SetReelEnable(false);
        BattleUI.Instance().Touch_indicator.SetActive(false);
        BattleUI.Instance().Reel_Spin_Indicate.SetActive(false);
	}

    public void SetAlpha( float alpha )
    {
        if (!bEnable)
            return;
        reelSkin.SetReelAlpha(alpha);
        // An alpha of exactly 1 (the held or VIP look) also enlarges the reel to 1.2 times; every
        // other alpha restores unit scale.
        if(alpha == 1)
            reelSkin.SetReelScale(Vector3.one * 1.2f);
        else
            reelSkin.SetReelScale(Vector3.one);
    }

    public void ReelChangeColor(int mode) 
    {
        // Mode 1 enters power mode with the chance skin; any other value returns to the normal
        // skin.
        if (mode == 1)
        {
            reelSkin.SetChanceSkin();
            bPowerMode = true;
            
            if (bAutoRelease) 
            {
                bAutoRelease = false;
            }
        }
        else
        {
            reelSkin.SetNomalSkin();
            bPowerMode = false;
            // If the finger is still down when power mode ends, normal auto-wind restarts from the
            // slow start speed.
            if(bAutoReel && touchBegin)
            {
                bAutoReelTouch = true;
                fAutoReelTime = autoStartSpeed;
            }
        }
    }
    
    public void RotateReset() 
    {
        if (!bEnable)
            return;

        reelSkin.SetReelEulerAngles(Vector3.zero);
    }

    public void RotateReel(float angle) 
    {
        if (!bEnable)
            return;

        // The rotation is absolute around Z and negated, so a grab angle of 90 sets the handle to
        // -90 degrees.
        reelSkin.SetReelEulerAngles(-Vector3.forward * angle);
    }

    private void HandleTouch(int touchFingerId, Vector3 tPosition, TouchPhase touchPhase) 
    {
        Vector2 center = Vector2.zero;
        Vector2 touchP = Vector2.zero;
        Vector2 direction = Vector2.zero;
        Vector2 curDir = Vector2.zero;
        float angle = 0;

        Vector3 tP = tPosition;
        // tP goes by reference so that TouchPoint can adjust it in place; all later hit tests and
        // stored positions use tP, not the raw position.
        TouchManager.TouchPoint(ref tP.x, ref tP.y, true);

        switch (touchPhase)
        {
        case TouchPhase.Began:
            // A second finger cannot take over a reel that is already held.
            if (!bEnable || touchBegin)
                return;

            if (CheckTouch(tP))
            {
                SetAlpha(1.0f);
                fingerId = touchFingerId;
                touchBegin = true;
                center = (Vector2)transform.position;
                touchP = (Vector2)tP;
                // direction points from the center to the reel's left edge, so angles are measured
                // from the left. Vector2.Angle is unsigned (0 to 180), and touches below the
                // center are negated. With the center at (0,0), a touch at (0,100) gives 90 and
                // one at (0,-100) gives -90.
                direction = new Vector2(center.x - width*0.5f, center.y) - center;
                curDir = touchP - center;

                angle = Vector2.Angle(direction, curDir);
                if (touchP.y < center.y)
                    angle *= -1;

                RotateReel(angle);
                touchPosition = (Vector2)tP;
                reelState = 1;

                // A new grab silences the release sound started by ReleaseReel.
                if (releaseSnd)
                {
                    SoundManager.Instance().StopSnd();
                    releaseSnd = false;
                }
                if (bAutoReel && !bPowerMode)
                {
                    bAutoReelTouch = true;
                    fAutoReelTime = autoStartSpeed;
                }

                // Seeds the slide and crazy trackers with the grab point, so CheckSlide measures
                // from here.
                SliderTouchPos = tP;
                CrazyTouchPos = tP;
            }
            break;

        case TouchPhase.Moved:
            if (!bEnable || !touchBegin)
                return;

            if (fingerId != touchFingerId)
                return;

            // Moves only feed the slide trackers; winding is driven by time in Update, not by
            // finger motion.
            SliderTouchPos = tP;
            CrazyTouchPos = tP;
            return;

        case TouchPhase.Ended:
            // Ended skips the bEnable check here because TouchEndReel does that check itself.
            if (fingerId != touchFingerId)
                return;
            TouchEndReel();
            break;

        default:
            break;
        }
    }

    private bool CheckTouch( Vector2 touchPos )
    {
        Vector3 pos = transform.position;
        float w = width;
        float h = height;

        // Example: a reel at (0,0) accepts a touch at (300,-200) but not one at (400,0), since the
        // bounds are plus or minus 360.
        if (touchPos.x > pos.x - w && touchPos.x < pos.x + w 
            && touchPos.y > pos.y - h && touchPos.y < pos.y + h)
            return true;

        return false;
    }

    #region Touch Handle
    public void TouchBegin(Touch touch)
    {
        HandleTouch(touch.fingerId, touch.position, TouchPhase.Began);
    }
    public void TouchMoved(Touch touch)
    {
        HandleTouch(touch.fingerId, touch.position, TouchPhase.Moved);
    }
    public void TouchEnded(Touch touch)
    {
        HandleTouch(touch.fingerId, touch.position, TouchPhase.Ended);
    }
    #endregion

    public void TouchEndReel() 
    {
        if (!bEnable || !touchBegin)
            return;
        
        touchBegin = false;
        reelState = 0;
        // Under VIP auto the reel keeps full alpha after the finger lifts.
        if(!bVipAuto)
            SetAlpha(0.3f);
        bAutoReelTouch = false;
    }

	public void ReleaseReel()
	{
        if (!bEnable)
            return;

        float angle = 0;
        // handleWay picks the side: 1 turns the handle +8.5 degrees, any other value -8.5.
        // SetRotateReel adds to the current rotation, so each call advances it one more step.
        if (SettingData.Instance().handleWay == 1)
        {
            angle = 8.5f;
        }
        else
        {
            angle = -8.5f;
        }

        reelSkin.SetRotateReel(Vector3.forward * angle);
        if (!releaseSnd)
        {
            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.ReelRelease, true);
            releaseSnd = true;
        }
    }

    public void SetAutoRelease(bool isRelease)
    {
        // Applies only under VIP auto; clearing the flag resets the wind speed, so winding resumes
        // slowly.
        if (bVipAuto)
        {
            bAutoRelease = isRelease;
            if (!bAutoRelease)
            {
                fAutoReelTime = autoStartSpeed;
            }
        }
    }

    public void AutoWindReel() 
    {
        // Runs only while the reel is held or under VIP auto; auto release forces the idle state
        // without winding.
        if (!bEnable || (!touchBegin && !bVipAuto))
            return;

        if (bAutoRelease)
        {
            reelState = 0;
            return;
        }

        if (bPowerMode)
            return;

        float moveAngle = 0;
        float direction = 0;

        // Degrees for this frame at one turn per fAutoReelTime seconds. Example: at 60 fps (0.0167
        // s) and 0.5 s per turn the step is 12 degrees; at the 0.2 floor it is 30.
        moveAngle = Time.deltaTime * 360/ fAutoReelTime;

        if (SettingData.Instance().handleWay == 1)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }

        // handleWay sets the sign of the running total, while the handle visual below always turns
        // by -0.7 times the step.
        rotateAngle += moveAngle * direction;

        // Slow steps play the component's AudioSource whenever it is idle; steps of 30 degrees or
        // more switch to the one-shot ReelWind sound.
        if (Mathf.Abs(moveAngle) < 30)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().volume = SettingData.Instance().soundVolume;
                GetComponent<AudioSource>().Play();
            }
        }
        else
            SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.ReelWind, 1f);


        reelSkin.SetRotateReel(Vector3.forward * -moveAngle * 0.7f);
        
        if (StateManager.Instance().gameState == eState.state_Battle)
        {
            // Per-frame speed-up: starting from 0.5, the time reaches the 0.2 floor after 30
            // battle frames, which raises the wind speed from 720 to 1800 degrees per second.
            fAutoReelTime -= 0.01f;

            if (fAutoReelTime < 0.2f)
                fAutoReelTime = 0.2f;
        }
        // 2 means winding, which matches ROLL_STATE.ROTATE.
        reelState = 2;
    }

    /// <summary>
    /// Turns the handle at 180 degrees per second, scaled by 0.7, when nobody holds the reel. It
    /// returns false without moving the handle when the reel is disabled, held or under VIP auto.
    /// </summary>
    public bool IdleWindReel() 
    {
        if (!bEnable || touchBegin || bVipAuto)
            return false;

        float moveAngle = 0;
        float direction = 0;

        moveAngle = Time.deltaTime * 360/ 2;

        reelSkin.SetRotateReel(Vector3.forward * moveAngle * 0.7f);
        return true;
    }

    public void AutoWindFever()
    {
        if (!bEnable || !bPowerMode)
            return;

        // Fever winding needs auto-wind with a held or VIP trigger, but a held finger alone is
        // enough even when auto-wind is off.
        if (!bAutoReel || (!bAutoReelTouch && !bVipAuto))
        {
            if(!touchBegin)
            {
                return;
            }
        }

        float moveAngle = 0;
        float direction = 0;

        // At 6 turns per second and 60 fps this is 36 degrees per frame, so the one-shot wind
        // sound branch is taken.
        moveAngle = Time.deltaTime * 360 * fAutoFeverSpeed;
        direction = 1;

        rotateAngle += moveAngle * direction;

        if (Mathf.Abs(moveAngle) < 30)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().volume = SettingData.Instance().soundVolume;
                GetComponent<AudioSource>().Play();
            }
        }
        else
            SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.ReelWind, 1f);

        reelSkin.SetRotateReel(Vector3.forward * -moveAngle * 0.7f);

        if (StateManager.Instance().gameState == eState.state_Battle)
        {
            // This also speeds up normal auto-wind, which is why ReelChangeColor resets
            // fAutoReelTime when power mode ends with the finger down.
            fAutoReelTime -= 0.01f;
            
            if (fAutoReelTime < 0.2f)
                fAutoReelTime = 0.2f;
        }
        reelState = 2;
    }

    private void CheckSlide()
    {
        if(battleSliderEvent == null)
        {
            // The slider is looked up once by hierarchy path and cached; the lookup needs the
            // slider to sit under BattleUI's parent.
            battleSliderEvent = BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").GetComponent<BattleSliderEvent>();
        }

        // Slide tracking is active only while the slider object is shown, outside power mode, with
        // a finger down. Entering or leaving this tracking resets the slider's distance.
        if (battleSliderEvent.gameObject.activeSelf && !bPowerMode && touchBegin)
        {
            if (!isPressSlide)
            {
                isPressSlide = true;
                beforeY = -9999999;
                battleSliderEvent.ResetDistance();                
            }

        }
        else
        {
            if (isPressSlide)
            {
                battleSliderEvent.ResetDistance();
            }
            isPressSlide = false;
        }

        // Crazy-cancel tracking follows the indicator's wait state, under the same power-mode and
        // finger conditions.
        if (RF2UI_Control.instance().TensionGague_grp.crazyIndicator.IsWaitBlockInput() && !bPowerMode && touchBegin)
        {
            if (!isPressCrazy)
            {
                isPressCrazy = true;
                CrazybeforeY = -9999999;
            }
        }
        else
        {
            isPressCrazy = false;
        }

        if(isPressSlide)
        {
            if(beforeY == -9999999)
            {
                beforeY = nowY = SliderTouchPos.y;
            }
            else
            {
                nowY = SliderTouchPos.y;

                if(beforeY != nowY)
                {
                    // Sends the change since the last frame, then moves the baseline: a beforeY of
                    // 100 and a touch y of 130 send 30.
                    float DistanceY = nowY - beforeY;

                    battleSliderEvent.CheckMoveDistance(DistanceY);

                    beforeY = nowY;
                }
            }
        }

        if(isPressCrazy)
        {
            if (CrazybeforeY == -9999999)
            {
                CrazybeforeY = CrazyNowY = CrazyTouchPos.y;
            }
            else
            {
                // CrazybeforeY stays at the first sample, so this is the total rise since tracking
                // began. Example: a start at 200 and a finger at 265 give 65, so CancelCrazy is
                // called, and again on each later frame that still differs by 60 or more.
                CrazyNowY = CrazyTouchPos.y;

                if (CrazybeforeY != CrazyNowY)
                {
                    float DistanceY = CrazyNowY - CrazybeforeY;

                    if (DistanceY >= 60)
                    {
                        RF2UI_Control.instance().TensionGague_grp.crazyIndicator.CancelCrazy();
                    }
                }
            }
        }
    }

    public void VipAutoOnOff(bool isOn)
    {
        // Turning VIP auto on shows the reel at full alpha and restarts from the start speed;
        // turning it off clears auto release and returns to idle.
        if(isOn)
        {
            SetAlpha(1);
            fAutoReelTime = autoStartSpeed;
        }
        else
        {
            bAutoRelease = false;
            reelState = 0;
            SetAlpha(0.3f);
        }
        
        bVipAuto = isOn;
    }

    public bool GetVipAuto()
    {
        return bVipAuto;
    }
}
