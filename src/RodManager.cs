/*
 * Loads and mounts the equipped rod and poses it each frame for the current game state. The rod's
 * battle_ani clip is never played at speed. Instead, Update scrubs it by a normalized time from 0
 * to 1, eased toward a target that depends on the state, on reeling and on the tension gauge, and
 * it also rotates rodPos toward the lure. Other systems feed it through SetRollingReel and
 * SetPowerMode, and the ROD_CONTROL region passes cast and pause flags on to RodControl.
 */
using UnityEngine;

public class RodManager : MonoBehaviour {

    static private RodManager inst = null;

	public GameObject fishLine;
	public Transform rodEdge;		// rod edge position.
	public Transform boatPos;

	public GameObject	rodObject;
    public RodData rodData = null;
	public Transform	rodPos;
	public int	rodIndex;

    private RodControl rodControl;
    
    /// <summary>
    /// Path to the tip bone; rodEdge is parented here so the line's anchor follows the bent tip.
    /// </summary>
    private const string lastBoneName = "Root/Bone01/Bone02/Bone03/Bone04/Bone05/Bone06/Bone07/Bone08/Bone09/Bone10";
    private const string rodObjectName = "Bone01";

    private int curAniFrame;
    private Vector3 edgePosition;

    private bool m_bIsPowerMode = false;
    
    /// <summary>
    /// Last normalized animation time actually applied, used to limit how fast the pose can change.
    /// </summary>
    private float currentAnitime = 0.0f;
    private float aniSpreed = 1.7f;
    public AnimationClip Rod_Battle_Ani = null;

    private bool bRollingReel = false;
    private float fAniCheckTime = 0.0f;
    /// <summary>
    /// fAniCheckTime runs between 0 and this many seconds and gives the reel-time part of the bend
    /// target.
    /// </summary>
    private readonly float fAniFullTime = 1.2f;
    public float CheckTime;

    public static RodManager Instance()
    {
        if (inst == null)
        {
            inst = FindObjectOfType(typeof(RodManager)) as RodManager;
        }
        return inst;
    }

    void Awake()
    {
        rodControl = GetComponent<RodControl>();
        
    }

	void Start()
	{
        // Saved before SetRodType reparents rodEdge, so that ChangeRod can put it back.
        edgePosition = rodEdge.transform.position;

        SetRodType();

        Animation rodAni = rodObject.GetComponent<Animation>();
        
        if (rodAni.GetClip("battle_ani") == null) 
        {
            rodAni.AddClip(Rod_Battle_Ani, "battle_ani");
        }
        
        // Playing at speed 0 and then sampling at time 0 starts the rod straight; Update sets the
        // time directly from then on.
        rodAni.Play("battle_ani");
        rodAni["battle_ani"].speed = 0;
        rodAni["battle_ani"].time = 0;
        
        rodAni.Sample();
     
    }

    Vector3 getRelativPos()
    {
        Vector3 lureEnd = rodControl.lurePos.position;
        // The aim point sits above the lure by half the rod-lure distance, capped at 3: at
        // distance 4 it is 2 higher, at 10 it is 3 higher.
        float lureDis = Vector3.Distance(rodPos.position, lureEnd);
        lureDis /= 2;

        if (lureDis > 3)
            lureDis = 3;
        else if (lureDis < 0)
            lureDis = 0;

        lureEnd.y += lureDis;

        Vector3 offset = rodPos.position - lureEnd;
        return offset;
    }

    void Update()
    {
        eState gameState = StateManager.Instance().gameState;

        Vector3 rotation = Vector3.zero;
        float rotationCenterX = 0.0f;
        float timeTarget = 0.0f;

        // Relies on eState order: states before Cast use the public CheckTime as the pose, and
        // states up to Battle aim at the lure with a straight rod.
        if (gameState < eState.state_Cast)
        {
            
            rotationCenterX = CheckTime;
            fAniCheckTime = 0;
            
        }
        else if (gameState < eState.state_Battle)
        {
            Vector3 offset = getRelativPos();
            rotation = Quaternion.LookRotation(offset).eulerAngles;

            fAniCheckTime = 0.0f;
            rotationCenterX = 0.0f;
            
        }
        else if (gameState == eState.state_Battle)
        {
            // In battle, power mode pins the timer full; otherwise it rises 1 per second while
            // reeling and drains 3.5 times as fast when not.
            if ( m_bIsPowerMode )
            {
                fAniCheckTime = fAniFullTime;
            }
            else
            {
                if( bRollingReel ) 
                    fAniCheckTime += Time.deltaTime;
                else
                    fAniCheckTime -= Time.deltaTime * 3.5f;
            }

            if ( fAniCheckTime <= 0 )
            {
                fAniCheckTime = 0;
            }
            else if ( fAniCheckTime >= fAniFullTime )
            {
                fAniCheckTime = fAniFullTime;
            }

            float compareTime = fAniCheckTime / fAniFullTime;

            float gauge_amount = RF2UI_Control.instance().TensionGague_grp.Tension_gauge.fillAmount;
            // Tension is scaled by 1.7 and capped at 1, so a fill of about 0.59 or more already
            // means full bend.
            gauge_amount = gauge_amount * aniSpreed;

            if (m_bIsPowerMode)
                gauge_amount = 1;

            if (gauge_amount >= 1.0f)
                gauge_amount = 1.0f;

            // Reeling takes the larger of the two and not reeling the smaller. Example: a timer at
            // 0.5 with tension 0.4 (0.68 once scaled) gives 0.68 while reeling and 0.5 otherwise.
            if( bRollingReel )
                timeTarget = Mathf.Max(compareTime, gauge_amount);
            else
                timeTarget = Mathf.Min(compareTime, gauge_amount);

            Vector3 offset = getRelativPos();
            rotation = Quaternion.LookRotation(offset).eulerAngles;

            rotationCenterX = timeTarget;
            
        }
        else if (gameState == eState.state_Catch || gameState == eState.state_Failed)
        {
            // Catch and Failed tilt the rod 80 degrees on X and relax the bend; any other state
            // keeps zero rotation.
            rotation.x = 80.0f;
            rotationCenterX = 0.0f;
        }

        // Restarts the clip at speed 0 if it has stopped, so setting the time below still has an
        // effect.
        if (rodObject.GetComponent<Animation>().isPlaying == false)
        {
            rodObject.GetComponent<Animation>().Play("battle_ani");
            rodObject.GetComponent<Animation>()["battle_ani"].speed = 0;
        }
        
        // Eases toward the target at up to 1.7 per second when rising and 2.55 when falling.
        // Example: moving from 0.2 toward 0.68 with a 0.1 s frame reaches 0.37.
        if (rotationCenterX > currentAnitime)
        {
            float target = currentAnitime + (Time.deltaTime * aniSpreed);

            if (target > rotationCenterX)
            {
                target = rotationCenterX;
            }

            rotationCenterX = target;
        }
        else
        {
            float target = currentAnitime - (Time.deltaTime * aniSpreed*1.5f);

            if (target < rotationCenterX)
            {
                target = rotationCenterX;
            }

            rotationCenterX = target;
        }

        // Normalized time times the clip length gives the sample time, so 0.5 shows the clip's
        // midpoint.
        rodObject.GetComponent<Animation>()["battle_ani"].time = rotationCenterX * Rod_Battle_Ani.length;
        rodObject.GetComponent<Animation>().Sample();

        currentAnitime = rotationCenterX;

        if (rotationCenterX >= 0.5f)
        {
            // At half bend or more the rod shakes by a random offset of at most 1 plus the bend in
            // degrees, so up to 2 at full bend.
            rotation += Random.insideUnitSphere * (1.0f + rotationCenterX);
        }

        // Interpolating by 20 times the frame time smooths both the aiming and the shake.
        rodPos.rotation = Quaternion.Lerp(rodPos.rotation, Quaternion.Euler(rotation), Time.deltaTime * 20.0f);

    }

    public void SetRollingReel(bool bRolling)
    {
        bRollingReel = bRolling;
    }

    public void SetRodAnimLevel(int level)
    {
        
    }
    
	// create rod object.
	public void SetRodType()
	{
        // Loads the equipped rod only when none is assigned, and turns it -90 degrees about Y once
        // on load.
        if (rodObject == null)
        {
            rodData = Player.Instance().Inventory.GetEquipRodData();
            rodObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Rod_prefab/", rodData.abPrefabPath);
            rodObject.transform.Rotate(0, -90, 0);
        }

        rodObject.transform.position = transform.position;
        // rodEdge moves under the tip bone, and the rod moves under rodPos's first child and takes
        // rodPos's layer.
        rodEdge.parent = rodObject.transform.Find(lastBoneName).transform;
        rodObject.transform.parent = rodPos.GetChild(0);
        NGUITools.SetLayer(rodObject, rodPos.gameObject.layer);

        Animation rodAni = rodObject.GetComponent<Animation>();
        if (rodAni.GetClip("battle_ani") == null)
        {
            rodAni.AddClip(Rod_Battle_Ani, "battle_ani");
        }
	}
	
	// change rod.
	public void ChangeRod()
	{
		// edge position(for fishing line).
		rodEdge.parent = null;
        // rodEdge was detached above before the old rod is destroyed, because destroying a parent
        // also destroys its children; here it returns to its saved spot.
        rodEdge.transform.position = edgePosition;

        rodControl.Reset();

        if(rodObject != null)
		    GameObject.Destroy(rodObject);

        rodObject = null;
		SetRodType();

		// start idle animation.
		Animation rodAni = rodObject.GetComponent<Animation>();

		// Adds frames 1 to 7 of the new rod's default clip as ani and plays it.
		rodAni.AddClip(rodAni.clip,"ani",1,7);
		rodAni.Play("ani");
	
	}

    public GameObject GetSelectedRod()
    {
        return null;
    }

    public int GetRodType()
    {
        return 0;
    }

    #region ROD_CONTROL

    public bool CheckCast()
    {
        return rodControl.IsCast;
    }

    public void SetCast()
    {
        rodControl.SetCast();
    }

    public void SetCastState(bool isCast)
    {
        rodControl.IsCast = isCast;
    }

    public void Pause()
    {
        rodControl.Pause = true;
    }

    public void Resume()
    {
        rodControl.Pause = false;
    }

    public void SetPowerMode(bool bPowerMode)
    {
        m_bIsPowerMode = bPowerMode;
    }

    public Vector3 GetLurePosition()
    {
        return rodControl.lurePos.position;
    }

    #endregion
}
