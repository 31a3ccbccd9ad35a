/*
 * Places the line point the fishing line runs to, relative to the rod tip rodEdge. ResetLinePoint
 * parents the point to the tip so it moves with the rod, while SetLinePoint detaches it under this
 * manager and sets a world position by mode. Start reads the equipped line data, snaps the point
 * to the tip and sets the game state to idle.
 */
using UnityEngine;

public class FishLineManager : MonoBehaviour 
{
    private static FishLineManager inst = null;

	public Transform 	rodEdge;
	public Transform 	linePoint;
	public LineData   lineData; 
	public int        lineIndex;
	
	public static FishLineManager Instance()
    {
        if (inst == null)
        {
            inst = GameObject.FindObjectOfType(typeof(FishLineManager)) as FishLineManager;
        }

        return inst;
    }

	// Use this for initialization
	void Awake () 
	{
	}

    void Start()
    {
        SetLineType();
        ResetLinePoint();
        StateManager.Instance().ChangeState(eState.state_Idle);
    }

	public void SelectLine(int index)
	{
		lineIndex = index;
		// The index is stored, but SetLineType reads the equipped line rather than one chosen by
		// index.
		SetLineType();
	}

	public void SetLineType () 
    {
		lineData = Player.Instance().Inventory.GetEquipLineData();
	}
    
    /// <summary>
    /// 라인의 포인트를 바꿔준다.
    /// v : 0: 캐스팅포인트, 1: 기본 포인트(낚시대 팁)  3: 엉덩이
    /// </summary>
    /// <param name="v"></param>
    /// <param name="targetPos"></param>
    public void SetLinePoint (int v, Vector3 targetPos)
    {
        linePoint.parent = this.transform;
        
        if (v == 0) // casting
        {
            Vector3 offPos  = linePoint.position;
            float tmpX      = targetPos.x - rodEdge.position.x;                
            float tmpY      = targetPos.y - rodEdge.position.y;                
            float tmpZ      = targetPos.z - rodEdge.position.z;                
            
            offPos.z = rodEdge.position.z - 1f;
            // Puts the point on the line from the tip to the target, at one unit less Z than the
            // tip: tip (0,2,0) and target (4,0,-10) give (0.4,1.8,-1). The target must differ from
            // the tip in Z.
            offPos.y = (tmpY / tmpZ)*(offPos.z - rodEdge.position.z) + rodEdge.position.y;
            offPos.x = (tmpX / tmpZ)*(offPos.z - rodEdge.position.z) + rodEdge.position.x;

            linePoint.position = offPos;                
        }
        else if (v == 1) // default
        {
            Vector3 offPos = rodEdge.position;
            offPos.y -= 1.0f;
            offPos.z -= 2.0f;
            // The point sits one unit below and two back from the tip but never below the target:
            // tip (0,3,5) and target (0,2.5,4) give (0,2.5,4.5).
            if (offPos.y < targetPos.y )
            {
                offPos.y = targetPos.y;
            }
            
            if (offPos.z < targetPos.z )
            {
                offPos.z = targetPos.z + 0.5f;
            }
            
            linePoint.position = offPos;
        }
        else if (v == 2)
        {
            Vector3 offPos  = linePoint.position;
            offPos.x = targetPos.x;
            offPos.y = targetPos.y;
            offPos.z = targetPos.z;
            linePoint.position = offPos;
        }
        else // buoy
        {    
			Vector3 offPos = linePoint.position;
			offPos.z = targetPos.z;
			linePoint.position = offPos;
        }
    }
    
    public void ResetLinePoint ()
    {
        linePoint.parent = rodEdge;
        linePoint.position = rodEdge.position;
    }
    
}
