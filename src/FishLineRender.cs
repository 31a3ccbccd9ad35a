/*
 * Draws the fishing line through the lineSpot transforms as a 3D VectorLine. It waits until an
 * object tagged MapCamera exists, then Begin sets that camera for 3D drawing, copies each spot's
 * position, builds a line of segments+1 points under this object and draws it once. LateUpdate
 * redraws only after some spot has moved more than 0.005 units. At least three spots are needed,
 * since Start caches entries 1 and 2.
 */
using UnityEngine;
/// <summary>
/// 물고기랑 릴 연결해주는 파란선 렌더링(벡터0라인)
/// </summary>
public class FishLineRender : MonoBehaviour
{
	private bool begin = false;
    private const bool UseSpline = false;
	
	//물결 스파인
	private VectorLine line;
	
	public Transform[] lineSpot; // 시작 지점
	
	private Vector3[] splinePoints; //저장 스파인 포인트들
    private Transform lineSpot1;
    private Transform lineSpot2;

    public int segments;

     // 카메라
    public Camera mainCam;
    
    public Material lineMaterial;

	// Use this for initialization
	void Start ()
    {
        lineSpot1 = lineSpot[1];
        lineSpot2 = lineSpot[2];

        GameObject camObject = GameObject.FindGameObjectWithTag("MapCamera");
        
        if (camObject == null)
        {
            return;
        }
        
        Begin(camObject);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (!begin)
        {
            GameObject camObject = GameObject.FindGameObjectWithTag("MapCamera");
            
            if (camObject == null)
            {
                return;
            }
            
            Begin(camObject);
        }
	}
	
    private void SetJumpLine (Transform fishTrans)
    {
        // Draws from the rod spot to the fish, with the fish position written into both of the
        // next two entries.
        Transform rodSpot   = lineSpot[0];
        Transform fishSpot  = fishTrans;
        
        splinePoints[0] = rodSpot.position;
        splinePoints[1] = fishSpot.position;
        splinePoints[2] = fishSpot.position;
        
        line.MakeSpline(splinePoints, segments, UseSpline);
        line.Draw3D();
    }

    // 매프레임당 점 스파인 그리기
	void LateUpdate () 
	{
		if(!begin)
		{
			return;
		}

        // Unity's == reports a destroyed Transform as null, so a spot whose object was destroyed
        // falls back to the one cached in Start.
        if (lineSpot[1] == null)
        {
            lineSpot[1] = lineSpot1;
        }

        if (lineSpot[2] == null)
        {
            lineSpot[2] = lineSpot2;
        }

        bool bChange = false;

		for (int i = 0; i < lineSpot.Length; i++) 
        {
			if(splinePoints[i] != lineSpot[i].position)
			{
				// Moves of 0.005 or less are ignored and the stored point keeps its old value, so
				// slow drift builds up until it crosses the threshold.
				if ((splinePoints[i] - lineSpot[i].position).magnitude > 0.005f)
				{
					splinePoints[i] = lineSpot[i].position;
					bChange = true;
				}
			}
		}

		if (bChange)
		{
			line.MakeSpline (splinePoints, segments, UseSpline);
			line.Draw3D ();
		}
   }

	private void Begin(GameObject o)
	{
		begin = true;

		// 카메라
		mainCam = o.GetComponent<Camera>() as Camera;

        VectorLine.SetCamera3D(mainCam);

        splinePoints = new Vector3[lineSpot.Length];

		for (int i = 0; i < lineSpot.Length; i++) 
		{
			splinePoints [i] = lineSpot [i].position;
		}

        line = new VectorLine("FishingLine", new Vector3[segments+1], Color.white, lineMaterial, 1.0f, LineType.Continuous);             
				
        line.vectorObject.transform.parent = this.transform;

		line.MakeSpline (splinePoints, segments, UseSpline);
		line.Draw3D ();
	}
}
