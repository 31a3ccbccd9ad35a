/*
 * Shows the hooked fish or item model on the fishing line during battle and drives the matching
 * camera zooms and field of view. ShowOnBattleFishOrItem spawns the model at Line_Point and, for a
 * fish, plays its jump clip and the camera zoom-in. Update then waits for the clip to end or for
 * its length to pass. It hides the model, points the line back at the lure and plays the zoom-out.
 * Only once both zoom flags are set does the battle field of view follow tension and power mode,
 * and FishJump may replay the jump. The zoom flags, the model transform and the line spots are
 * shared by all these steps.
 */
using UnityEngine;

public class Fish_Preview : MonoBehaviour
{
    static Fish_Preview inst = null;
    public AnimationClip[] fish_jumpAni;
    public AnimationClip[] fish_resultAni;
    float m_CameraZoomInTime = 0;
    /// <summary>
    /// Seconds allowed for the zoom-in, taken from the fish's clip length. Update ends the zoom-in
    /// once m_CameraZoomInTime reaches it, even if the clip is still playing.
    /// </summary>
    float m_CameraZoomInTime_Limit = 0;
    /// <summary>
    /// True when the hooked catch has an id of 900 or more. Items skip the zoom phases and cannot
    /// jump.
    /// </summary>
    bool b_Item = false;
    private string strAniName2;
    int m_iFishId;
    /// <summary>
    /// Set from the fish data index; -1 means there is no fish model. Update's zoom-in step only
    /// completes while this is 0 or more.
    /// </summary>
    int m_iSelectAni_Idx = -1;

    public GameObject CatchItem;
    public FishLineRender _fishLineRender;
    public Transform Lure;
    public Transform Rod_Edge;
    public Transform Line_Point;
    public Transform CameraPivot;
    
    bool bCanScript = false;
    private bool m_bIsZoomInAniDone;
    private bool m_bIsZoomOutAniDone;
    /// <summary>
    /// Power-mode zoom blend, kept between 0 and 1, which Update mixes with the tension rate to
    /// narrow the field of view.
    /// </summary>
    private float m_fPowerZoomValue;
    private bool m_bIsPlayingLoadingZoom;
    private float m_fLoadingZoomTime;
    private bool m_bFishJumpPlaying;
    private string m_strJumpAniName;
    private float m_fJumpAniSpeed;
    private bool m_bRePositioning = false;

    private Transform trf_BatttleFish;
    
    public static Fish_Preview Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(Fish_Preview)) as Fish_Preview;
        }

        return inst;
    }

    void Start()
    {
        m_iSelectAni_Idx = -1;
        bCanScript = false;
        m_bRePositioning = false;
    }

    void Update()
    {
        // Nothing runs until an object tagged MapCamera exists. The frame it is first found still
        // returns, so work starts on the next frame.
        if (bCanScript == false)
        {
            GameObject temp = GameObject.FindGameObjectWithTag("MapCamera");
            if (temp != null)
            {
                bCanScript = true;
            }
            return;
        }

        /* Test State */
        if (StateManager.Instance().gameState == eState.state_Battle)
        {
            // The gauge fish is refreshed on every battle frame and hidden on every other frame.
            ShowOn();
        }
        if (StateManager.Instance().gameState != eState.state_Battle)
        { 
            ShowOff(); 
        }

        //Set Fish Rotation
        try
        {
            
            // Any exception in this block, such as a model without a child or an Animation, is
            // swallowed so the camera code below still runs.
            if (trf_BatttleFish != null)
            {
                trf_BatttleFish.LookAt(Rod_Edge);
                // After facing the rod tip, the model gets an extra rotation whose y part is
                // offset by 270 degrees.
                trf_BatttleFish.Rotate(new Vector3(trf_BatttleFish.rotation.x, trf_BatttleFish.rotation.y + 270, trf_BatttleFish.rotation.z));


                // Zoom-in phase. A fish finishes when its clip stops or the time limit passes; the
                // model is then hidden, the line ends return to the lure and line point, and the
                // camera plays the zoom-out clip. An item marks both phases done at once.
                if (m_bIsZoomInAniDone == false)
                {
                    if (m_iSelectAni_Idx >= 0 && b_Item == false)
                    {
                        if (trf_BatttleFish.GetChild(0).GetComponent<Animation>().isPlaying == false || m_CameraZoomInTime >= m_CameraZoomInTime_Limit)
                        {
                            trf_BatttleFish.gameObject.SetActive(false);
                            m_iSelectAni_Idx = -1;

                            _fishLineRender.lineSpot[2] = Lure;
                            _fishLineRender.lineSpot[1] = Line_Point;
                            CameraPivot.GetChild(0).GetComponent<Animation>().Play("C_ZoomOut_Ani_new");

                            m_CameraZoomInTime_Limit = 0;
                            m_CameraZoomInTime = 0;
                            m_bIsZoomInAniDone = true;
                        }
                    }
                    else if (b_Item == true)
                    {
                        m_bIsZoomInAniDone = true;
                        m_bIsZoomOutAniDone = true;
                    }
                }
                else
                {
                    // Zoom-out counts as done when the fish model's Animation reports that it is
                    // no longer playing.
                    if (m_bIsZoomOutAniDone == false)
                    {
                        if (trf_BatttleFish.GetChild(0).GetComponent<Animation>().isPlaying == false)
                        {
                            m_bIsZoomOutAniDone = true;
                        }

                    }
                }

                // The elapsed time grows whenever a model exists, but it is only compared during
                // the zoom-in phase.
                m_CameraZoomInTime += Time.deltaTime;
            }
        }

        catch
        {

        }

        //줌 카메라 연출
        float DefaultMaxCameraViewAngle = 60.0f;

        // Camera view 2 lowers the resting field of view from 60 to 50 degrees.
        if (GlobalData.Instance().BattleCameraView == 2)
        {
            DefaultMaxCameraViewAngle = 50.0f;
        }

        if (StateManager.Instance().gameState == eState.state_Intro)
        {
            // The loading zoom widens the view at 50 degrees per second up to the cap; from
            // StartLoadingZoom's 30 to 60, this takes 0.6 seconds. The early return keeps the
            // intro easing block at the end of Update from running on the same frame.
            if (m_bIsPlayingLoadingZoom)
            {
                m_fLoadingZoomTime += Time.deltaTime;

                if (CameraPivot.childCount > 0)
                {
                    CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView += Time.deltaTime * 50.0f;

                    if (CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView >= DefaultMaxCameraViewAngle)
                    {
                        CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = DefaultMaxCameraViewAngle;
                        m_bIsPlayingLoadingZoom = false;
                    }
                }

                return;
            }
        }
        else
        {
            // The battle field of view is only driven after both zoom phases are finished and the
            // camera's own animation has stopped, so it never fights the zoom clips.
            if ((m_bIsZoomInAniDone == true) && (m_bIsZoomOutAniDone == true))
            {
                if (StateManager.Instance().gameState == eState.state_Battle)
                {
                    if (CameraPivot.GetChild(0).GetComponent<Animation>().isPlaying == false)
                    {
                        float fMaxCameraViewAngle = 0.0f;
                        float fMaxMiunusCameraViewAngle = 0.0f;
                        GameData gamedata = GameData.Instance();
                        Player player = Player.Instance();
                        // This rate has no upper clamp, so it can go past 1 when game tension
                        // exceeds the player's tension. Negative rates are raised to 0.
                        float tensionRate = gamedata.Tension / player.Tension;

                        if (tensionRate <= 0.0f)
                        {
                            tensionRate = 0.0f;
                        }

                        if (FlickActionManager.Instance().PowerMode == true)
                        {
                            // In power mode the blend rises at 2 per second, reaching 1 from 0 in
                            // half a second.
                            if (m_fPowerZoomValue < 1.0f)
                            {
                                m_fPowerZoomValue += Time.deltaTime * 2.0f;

                                if (m_fPowerZoomValue > 1.0f)
                                {
                                    m_fPowerZoomValue = 1.0f;
                                }
                            } 
                        }
                        else
                        {
                            if (m_fPowerZoomValue > 0.0f)
                            {
                                // Outside power mode the blend falls faster than it rose: 0.1 per
                                // frame plus 2 per second, floored at 0.
                                m_fPowerZoomValue -= 0.1f;

                                m_fPowerZoomValue -= Time.deltaTime * 2.0f;

                                if (m_fPowerZoomValue < 0.0f)
                                {
                                    m_fPowerZoomValue = 0.0f;
                                }    
                            }
                        }

                        float fTempEasefullValue = m_fPowerZoomValue;

                        if (GlobalData.Instance().BattleCameraView == 1)
                        {
                            // In view 1 the blend is scaled by 4, and the follow camera gets a
                            // fever value only while this scaled blend beats the tension rate.
                            fTempEasefullValue *= 4f;

                            if (fTempEasefullValue > tensionRate)
                            {
                                CameraManager.Instance().FollowCameraFeverValue(1 - m_fPowerZoomValue);
                            }
                            else
                            {
                                CameraManager.Instance().FollowCameraFeverValue(0);
                            }

                            // With view 1 the field of view is 50 - 10 * easefull; for example, a
                            // blend of 0.5 gives easefull 2 and 30 degrees. Other views use 40 -
                            // 30 * easefull, so a tension rate of 0.5 gives 25 degrees.
                            fMaxCameraViewAngle = 50.0f;
                            fMaxMiunusCameraViewAngle = 10.0f;
                        }
                        else
                        {
                            CameraManager.Instance().FollowCameraFeverValue(0);
                            fMaxCameraViewAngle = 40.0f;
                            fMaxMiunusCameraViewAngle = 30.0f;
                        }

                        float easefull = Mathf.Max(tensionRate, fTempEasefullValue);

                        try
                        {
                            if (CameraPivot.childCount > 0)
                            {
                                CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = fMaxCameraViewAngle - fMaxMiunusCameraViewAngle * easefull;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // When a jump started by FishJump has finished, the model is hidden again and
                    // the line returns to the lure and line point.
                    if (m_bFishJumpPlaying == true)
                    {
                        if (trf_BatttleFish != null)
                        {
                            if (trf_BatttleFish.GetChild(0).GetComponent<Animation>().isPlaying == false)
                            {
                                trf_BatttleFish.gameObject.SetActive(false);

                                _fishLineRender.lineSpot[2] = Lure;
                                _fishLineRender.lineSpot[1] = Line_Point;

                                m_bFishJumpPlaying = false;
                            }
                        }
                    }
                }
            }
        }

        // In the intro, the view eases toward the default at 80 degrees per second from either
        // side. It snaps to the default on arrival and clears the repositioning flag.
        if (StateManager.Instance().gameState == eState.state_Intro)
        {
            if (CameraPivot.childCount > 0)
            {
                float fCurCameraView = CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView;
                
                if (fCurCameraView < DefaultMaxCameraViewAngle)
                {
                    fCurCameraView += Time.deltaTime * 80f;

                    if (fCurCameraView >= DefaultMaxCameraViewAngle)
                    {
                        fCurCameraView = DefaultMaxCameraViewAngle;
                        m_bRePositioning = false;
                    }
                }
                else
                {
                    fCurCameraView -= Time.deltaTime * 80f;

                    if (fCurCameraView <= DefaultMaxCameraViewAngle)
                    {
                        fCurCameraView = DefaultMaxCameraViewAngle;
                        m_bRePositioning = false;
                    }
                    
                }

                CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = fCurCameraView; 
            }
        }
        
    }

    /// <summary>
    /// Finds the jump clip that matches the fish's default clip. The default clip name needs at
    /// least three underscore-separated parts and each jump clip name at least four. The third part
    /// of the first is compared with the fourth part of each jump clip. Every match is added to the
    /// Animation under its own name, and the last match becomes the jump clip. If there is no
    /// match, the name from an earlier fish is kept.
    /// </summary>
    void SetFishJumpAniClipName()
    {
        string strFishBtAniName = trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.name.Split('_')[2];
        string strFishJumpAniName = string.Empty;

        for (int i = 0; i < fish_jumpAni.Length; i++)
        {
           strFishJumpAniName = fish_jumpAni[i].name.Split('_')[3];
           
           if (strFishBtAniName.Equals(strFishJumpAniName))
           {
               trf_BatttleFish.GetChild(0).GetComponent<Animation>().AddClip(fish_jumpAni[i], fish_jumpAni[i].name);
               strAniName2 = fish_jumpAni[i].name;
           }
        }

        m_strJumpAniName = strAniName2;

        // Fish whose clip token is T7 play their jump at triple speed; all others play at normal
        // speed.
        if (strFishBtAniName.Equals("T7"))
        {
            m_fJumpAniSpeed = 3.0f;
        }
        else
        {
            m_fJumpAniSpeed = 1.0f;
        }
        
    }
    /// <summary>
    /// Attaches both line end points to the model's child so the line follows the fish. It then
    /// swaps the default clip for the jump clip, sets its speed and plays it.
    /// </summary>
    void PlayFishJumpAni()
    {
        _fishLineRender.lineSpot[1] = _fishLineRender.lineSpot[2] = trf_BatttleFish.GetChild(0).GetChild(1).transform;
        trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip = trf_BatttleFish.GetChild(0).GetComponent<Animation>().GetClip(m_strJumpAniName);
        trf_BatttleFish.GetChild(0).GetComponent<Animation>()[trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.name].speed = m_fJumpAniSpeed;
        trf_BatttleFish.GetChild(0).GetComponent<Animation>().Play();
    }
    
    /// <summary>
    /// Returns false without doing anything for items, during a jump, or while the model's clip
    /// still plays. Otherwise it shows the model again, since Update hid it after the last clip,
    /// and starts the jump.
    /// </summary>
    public bool FishJump()
    {
        if (b_Item == true || m_bFishJumpPlaying == true || trf_BatttleFish.GetChild(0).GetComponent<Animation>().isPlaying == true)
            return false;

        trf_BatttleFish.gameObject.SetActive(true);

        PlayFishJumpAni();

        m_bFishJumpPlaying = true;

        return true;
    }
    void ShowOff()
    {
        RF2UI_Control.instance().ShowOffGaugeFish();
    }
    void ShowOn()
    {
        int iIconType = -1;//0,1,2
        string strIconName = "";

        RF2UI_Control.instance().TensionGague_grp.Lable_FishName.text = FishManager.Instance().FishData.Fishname;
        m_iFishId = (int)FishManager.Instance().FishData.id;
        // Ids of 900 or more are items with icon type 0 and grade 99. Ids 900 to 903 name their
        // icon, and other item ids leave the name empty.
        if (m_iFishId >= 900)
        {
            RF2UI_Control.instance().SetTensionFishGrade(99);
            iIconType = 0;
            switch (m_iFishId)
            {
                case 900:
                    strIconName = "Can";
                    break;
                case 901:
                    strIconName = "Pearl";
                    break;
                case 902:
                    strIconName = "TreasureBox";
                    break;
                case 903:
                    strIconName = "Bottle";
                    break;
            }
        }
        else
        {
            iIconType = 1;
            strIconName = "FS_";
            // Fish icons are FS_ plus the id padded to three digits, so id 7 gives FS_007.
            strIconName += m_iFishId.ToString("000");
        }
        RF2UI_Control.instance().ShowOnGaugeFish(iIconType, strIconName, m_iFishId);
    }
    /// <summary>
    /// Spawns the model for the current catch, removing any previous one first, and resets the
    /// zoom, power and jump state for a new battle.
    /// </summary>
    public void ShowOnBattleFishOrItem()
    {
        ShowOffBattleFishOrItem();

        m_bIsZoomInAniDone = false;
        m_bIsZoomOutAniDone = false;
        m_fPowerZoomValue = 0.0f;
        m_bFishJumpPlaying = false;

        int callFishId = (int)FishManager.Instance().FishData.id;
        if (callFishId >= 900)
        {
            RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.SetShowFaceCamera(false);
            b_Item = true;
            switch (callFishId)
            {
                case 900:
                    // Items are copies of the matching named child under CatchItem.
                    trf_BatttleFish = Instantiate(CatchItem.transform.Find("Can"));
                    break;
                case 901:
                    trf_BatttleFish = Instantiate(CatchItem.transform.Find("Pearl"));
                    break;
                case 902:
                    trf_BatttleFish = Instantiate(CatchItem.transform.Find("TreasureBox"));
                    break;
                case 903:
                    trf_BatttleFish = Instantiate(CatchItem.transform.Find("Bottle"));
                    break;
            }

            
        }
        else
        {
            RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.SetShowFaceCamera(true);
            b_Item = false;
            RawFishData idx = GlobalData.Instance().GetFishLoadPathFromID(callFishId);

            trf_BatttleFish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", idx.prefabPath).transform;

            //물고기 중력 조정
            trf_BatttleFish.GetChild(0).GetComponent<Rigidbody>().useGravity = false;

            trf_BatttleFish.GetChild(0).GetComponent<Animation>().playAutomatically = false;

            m_iSelectAni_Idx = (int)idx.index;

            // Provisional limit from the default clip. It is replaced below once the jump clip has
            // become the default.
            m_CameraZoomInTime_Limit = trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.length;

            LiftAniManager.Instance().MakeLiftFish();

            SetFishJumpAniClipName();
        }

        // Local position overrides the world position set just before it, so the model sits at a
        // fixed offset under Line_Point. Its scale is quartered.
        trf_BatttleFish.gameObject.SetActive(true);

        trf_BatttleFish.parent = Line_Point;
        trf_BatttleFish.position = Line_Point.position;
        trf_BatttleFish.localPosition = new Vector3(0, -0.04f, -0.02f);
        trf_BatttleFish.localScale *= 0.25f;
        trf_BatttleFish.LookAt(Rod_Edge);
        trf_BatttleFish.Rotate(new Vector3(trf_BatttleFish.rotation.x,trf_BatttleFish.rotation.y - 100f,trf_BatttleFish.rotation.z));

        try
        {
            if (b_Item == false && trf_BatttleFish.GetChild(0).GetComponent<Animation>() != null)
            {
                PlayFishJumpAni();

                m_CameraZoomInTime = 0;
                // PlayFishJumpAni has just made the jump clip the default, so the zoom-in limit
                // becomes the jump clip's length.
                m_CameraZoomInTime_Limit = trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.length;

                _fishLineRender.lineSpot[1] = _fishLineRender.lineSpot[2] = trf_BatttleFish.GetChild(0).GetChild(1).transform;

                CameraPivot.GetChild(0).GetComponent<Animation>().Play("C_ZoomIn_Ani_new");
            }
            else if (b_Item == true)
            {
                // Items are hidden straight away; they neither jump nor zoom.
                trf_BatttleFish.gameObject.SetActive(false);
            }
        }
        catch
        {

        }
    }
    public void ShowOffBattleFishOrItem()
    {
        if (trf_BatttleFish != null)
        {
            try
            {
                if (trf_BatttleFish.GetChild(0).GetComponent<Animation>() != null)
                {
                    // Restores normal clip speed, which a T7 jump may have set to 3, before the
                    // model is destroyed. If that lookup throws, the catch still destroys the
                    // model and clears the references.
                    trf_BatttleFish.GetChild(0).GetComponent<Animation>()[trf_BatttleFish.GetChild(0).GetComponent<Animation>().clip.name].speed = 1.0f;
                }
                
                Destroy(trf_BatttleFish.gameObject);
                trf_BatttleFish = null;
                
                m_iSelectAni_Idx = -1;
            }
            catch
            {
                Destroy(trf_BatttleFish.gameObject);
                trf_BatttleFish = null;
                
                m_iSelectAni_Idx = -1;
            }
        }
    }

    // 결과 화면 출력시 FISH_TYPE에 따라 ANIMATION을 CHANGING 한다.
    public AnimationClip GetResultFishAni(string orgClipName)
    {
        // The third underscore-separated part of the battle clip name must equal the fourth part
        // of a result clip's name. The first match is returned, or null if none matches.
        string strFishAniName = orgClipName.Split('_')[2];
        string strFishType = string.Empty;      // 물고기 타입

        // 결과 ANIMATION 배열에서 BATTLE TIME ANIMATION의 종류(ex. T1, T2, ....)를 검색한다.
        for (int i = 0; i < fish_resultAni.Length; i++)
        
        {
            strFishType = fish_resultAni[i].name.Split('_')[3];
            if (strFishAniName.Equals(strFishType))
            {
                return fish_resultAni[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Sets the view to 30 degrees and starts the intro widening that Update runs until the view
    /// reaches its default.
    /// </summary>
    public void StartLoadingZoom()
    {
        m_bIsPlayingLoadingZoom = true;
        m_fLoadingZoomTime = 0.0f;

        if (CameraPivot.childCount > 0)
        {
            CameraPivot.GetChild(0).GetComponent<Camera>().fieldOfView = 30.0f;
        }
    }

    public bool IsPlayingLoadingZoom()
    {
        return m_bIsPlayingLoadingZoom;
    }

    public bool IsPossMoveFish()
    {
        // True only once both zoom phases are done, the camera animation has stopped and no jump
        // is playing.
        if ((m_bIsZoomInAniDone == true) && (m_bIsZoomOutAniDone == true) && (CameraPivot.GetChild(0).GetComponent<Animation>().isPlaying == false) && (m_bFishJumpPlaying == false))
        {
            return true;
        }
        
        return false;
    }

    public bool IsPlayJump()
    {
        return m_bFishJumpPlaying;
    }

    public void StartRepositioning()
    {
        // Update clears this flag when the intro field of view reaches its default.
        m_bRePositioning = true;
    }
    
}
