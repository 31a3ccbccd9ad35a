/*
 * Drives a fish state value over time once StartState has been called; before that, Update does
 * nothing. Each pattern row is a Vector3 whose x, y and z hold three successive steps. Update
 * spreads each step's change evenly over that step's frame count and clamps the result to the
 * range for the fish's level. After the third step, new time and state rows are picked. Other code
 * reads the result through StateValue and GetMaxStatus, reaching the component through the lazily
 * found Instance.
 */
using UnityEngine;

public class FishStateManager : MonoBehaviour {
	
	static FishStateManager inst = null;
	
	
	
	public Vector3[] timePattern;

	
	public Vector3[] statePattern;
	int[] stateTable = new int[]  {  2,0,0,4,2,1,4,0,2,1
									,0,2,0,0,4,3,0,2,4,2
									,0,0,4,2,0,2,0,1,0,2
									,0,2,3,4,0,4,2,3,2,4
									,4,3,2,3,3,0,2,0,2,1
									,4,2,3,0,4,4,1,2,0,2
									,0,2,4,1,0,3,1,4,2,0
									,2,0,4,2,2,3,0,4,0,1
									,2,0,2,4,2,0,4,0,2,4
									,1,0,2,2,4,0,3,1,0,2	
									};

	public Vector2[] stateRange;
	float stateValue = 50;
	
	int timePatternIndex;
	int statepatternIndex;
	
	int curFrame;
	int period;
	bool bStart;
	
	int minStatus;
	int maxStatus;
	public AnimationCurve fishMoveCurve;
	
	public float StateValue
	{
		get { return stateValue; }	
	}
	
	public static FishStateManager Instance()
	{
		if(inst == null)
		{
			inst = FindObjectOfType(typeof(FishStateManager)) as FishStateManager;
		}
		
        return inst;
	}
	
	// Use this for initialization
	void Start () {
		stateValue = 50f;
		// Random.Range with int bounds excludes the upper bound, so this picks time rows 0 to 3
		// and state rows 0 to 4.
		timePatternIndex = Random.Range(0, 4);
		statepatternIndex = Random.Range(0, 5);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(bStart)
		{
			// Both components are cast to int, so fractional pattern values are truncated. With
			// deltaState 10 and timeDelta 20, each frame adds 0.5, and over the step's 20 frames
			// the value rises by 10 in total.
			int deltaState = (int)statePattern[statepatternIndex][period];
			int timeDelta  = (int)timePattern[timePatternIndex][period];
			stateValue += (float)deltaState / (float)timeDelta;
			
			
			if(stateValue > maxStatus)
			{
				stateValue = (float) maxStatus;
			}
			else if(stateValue < minStatus)
			{
				stateValue = (float) minStatus;
			}
		
			curFrame++;
			if(curFrame >= timeDelta)
			{
				period ++;
				
				// Period indexes the Vector3 components, so it wraps after x, y and z. From then
				// on the state row comes from ExtRandom.Choice over stateTable, not from
				// Random.Range as at the start.
				if(period >= 3)
				{
					period = 0;
					timePatternIndex = Random.Range(0, 4);
					statepatternIndex = (int ) ExtRandom<int>.Choice(stateTable);
				}
				
				curFrame = 0;
			}
		}
		
	}
	
	public void StartState()
	{
		// Level bounds are read here, so the clamp in Update uses the values from the latest
		// StartState call.
		stateValue = Random.Range(GameData.Instance().statusInitStart, GameData.Instance().statusInitEnd);
		
		timePatternIndex = Random.Range(0, 4);
		statepatternIndex = Random.Range(0, 5);
		
		int fishLevel = (int)GameData.Instance().fishData.level;
		// The level indexes stateRange directly. x is the lower clamp bound and y is the upper
		// one.
		minStatus = (int)stateRange[fishLevel]. x;
		maxStatus = (int)stateRange[fishLevel]. y;
		
		period = 0;
		curFrame = 0;
		bStart = true;
	}
	
	public int GetMaxStatus()
	{
		return maxStatus;
	}
	
	
}
