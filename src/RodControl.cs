/*
 * Holds the rod's tuning values, its lure transform and its cast flags. CheckCast tests a motion
 * vector built from xlength, ylength and zlength against castThreshold. On success it snaps the
 * lure's first child to the lure and plays the cast sound; SetCast does the same without the test.
 * RodManager reads and sets the flags through its wrappers.
 */
using UnityEngine;

public class RodControl : MonoBehaviour
{
    public float	fSpeed = 0.5f;
    public float	maxTurnLean = 50.0f;
    public float	maxTilt = 50.0f;
    public float sensitivity = 10.0f;
    public float castThreshold = 30.0f;

	
	public Transform	rodEdgePos;		// edge of the fishing rod.

    public Transform    lurePos;
    public GUIText castPowerTxt;

    private int rodState;
    private Vector3 euler = Vector3.zero;
    private Vector3 lastAcceleration = Vector3.zero;
    private float xlength;
    private float ylength;
    private float zlength;

    private float Velocity;

    private bool bPause = false;
    private bool bCast = false;

    public bool Pause { 
        get { 
            return bPause; 
        } 
        set { 
            bPause = value; 
        } 
    }

    public bool IsCast { 
        get { 
            return bCast; 
        } 
        set { 
            bCast = value; 
        } 
    }

    public const int rodNoMove = 0;
    public const int rodMoveUp = 1;
    public const int rodMoveDown = 2;

    //###################################################################
	void Start () 
    {
        // One device model uses a lower cast threshold of 20.
        if(SystemInfo.deviceModel == "iPad")
            castThreshold = 20.0f;

        lastAcceleration = lurePos.position;
	}

    void Update()
    {
    }

    public bool CheckCast()
    {
        // The vector must point down (ylength at most -2) and forward (zlength at least 3) before
        // its length counts. Example: (10,-20,25) has a length of about 33.5 and casts, while
        // (0,-4,5) passes both axis checks but falls short of the threshold.
        Vector3 movPos = new Vector3(xlength, ylength, zlength);
        float power = movPos.magnitude;
        
        //유저 입김으로 인해 Z 축이 제대로 잡히지 않았을 시 대비.
        if (ylength > -2.0f)
            return false;
        else if( zlength < 3.0f)
            return false;

        power = Mathf.Abs(power);

        if (power > castThreshold)
        {
            lurePos.GetChild(0).position = lurePos.position;
            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.RodCast, false);
            return true;
        }

        return false;
    }

    public void SetCast()
    {
        IsCast = false;
        lurePos.GetChild(0).position = lurePos.position;
        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.RodCast, false);
    }

    public void Reset()
    {
        euler = Vector3.zero;
        lastAcceleration = Vector3.zero;
        rodState = rodNoMove;
        transform.rotation = Quaternion.identity;
    }
    
    public float GetRodAngleX()
    {
        // The X angle is reported doubled.
        return euler.x*2;
    }

    public float GetRodAngleY()
    {
        return euler.y;
    }

    public int GetRodState()
    {
        return rodState;
    }
}
