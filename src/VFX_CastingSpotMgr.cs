/*
 * Picks two bonus casting spots at random among the targets and gives them bonus kinds from a pool
 * that widens with the player's Rank. Update then steps a highlight round the spots every _Value
 * seconds. resetBonusPoint sets up a round and turns the rotation on. setRotation(false) stops it
 * and hides the spots. getSelectSpotKind and getSelectPos read the spot under the highlight.
 */
using UnityEngine;

public class VFX_CastingSpotMgr : MonoBehaviour 
{
	private float _FTime = 0;
	public float _Value = 1.0f;
	/// <summary>
	/// Indices into targetArray. After shuffling, the first two entries name the bonus spots, so
	/// targetArray must have no more than five elements.
	/// </summary>
	int[] bonusPoint = {0,1,2,3,4};
	
	static int MAX_POINT = 5;
	
	int pivot = 0;
    bool bRotationSpot = false;
	public VFX_CastingSpot[] targetArray = null;
	
	int[] kindArray = {0,1,2,3};
	
	
	bool isAllPoint = false;
	public bool IsAllPoint
	{
		get{return isAllPoint;}
		set{isAllPoint = value;}
	}
	
	public int getSelectSpotKind()
	{
		if(targetArray[pivot].IsBonus)
			return targetArray[pivot].BonusKind;
		else
			return -1;
	}
	
	void Start ()
	{
		resetBonusPoint();
	}
	
	public void resetBonusPoint()
	{
		bonusPoint = ExtRandom<int>.Shuffle(bonusPoint);
		
		bRotationSpot = false;
		
		pivot = Random.Range(0,5);
		
		int[] selectKind = null;
		int rank = Player.Instance().Rank;
		
		
		// A higher Rank widens the kind pool. For example, rank 30 falls to the rank>=22 branch,
		// so the two bonus kinds are the first two entries of a shuffled {0,1,2,3}. Below rank 11
		// only kinds 0 and 1 exist.
		if(rank>=57)
		{
			int[] kindArr = {0, 1, 2, 3, 4, 5, 6};
			selectKind = ExtRandom<int>.Shuffle(kindArr);
		}
		else if(rank>=45)
		{
			int[] kindArr = {0, 1, 2, 3, 4, 5 };
			selectKind = ExtRandom<int>.Shuffle(kindArr);
		}
		else if(rank>=31)
		{
			int[] kindArr = {0, 1, 2, 3, 4 };
			selectKind = ExtRandom<int>.Shuffle(kindArr);
		}
		else if(rank>=22)
		{
			int[] kindArr = {0, 1, 2, 3};
			selectKind = ExtRandom<int>.Shuffle(kindArr);
		}
		else if(rank>=11)
		{
			int[] kindArr = {0, 1, 2};
			selectKind = ExtRandom<int>.Shuffle(kindArr);
		}
		else
		{
			int[] kindArr = {0, 1};
			selectKind = ExtRandom<int>.Shuffle(kindArr);
		}
		
		for(int i = 0; i < targetArray.Length; i++)
		{
			if(i < 2)
			{
				targetArray[bonusPoint[i]].transform.GetComponent<VFX_CastingSpot>().SetInfo(selectKind[i]);
				targetArray[bonusPoint[i]].IsBonus = true;
			}
			else
			{
				targetArray[bonusPoint[i]].IsBonus = false;
			}
			targetArray[bonusPoint[i]].BonusOnOff();
			targetArray[i].SetActive(true);
			targetArray[bonusPoint[i]].SetSpotPos(false);
		}
		
		bRotationSpot = true;
	}

	public void toggleSpotPoint()
	{
		if(isAllPoint)
		{
			for(int i = 0; i < targetArray.Length; i++)
			{
				targetArray[bonusPoint[i]].IsBonus = true;
				targetArray[bonusPoint[i]].BonusOnOff();
				targetArray[i].SetActive(true);
			}
		}
		else
		{
			for(int i = 0; i < targetArray.Length; i++)
			{
				targetArray[bonusPoint[i]].IsBonus = i<2 ? true : false; 
				targetArray[bonusPoint[i]].BonusOnOff();
				targetArray[i].SetActive(true);
			}
		}
	}
	
	public int[] getSpotArray()
	{
		return bonusPoint;
	}
    public int nowSpotArray()
    {
        return pivot;
    }
	
	public void setRotation(bool flag)
	{
         bRotationSpot = flag;
		
		for(int i = 0; i < targetArray.Length; i++)
		{
			targetArray[i].SetActive(false);
		}
	}
	
	public Vector3 getSelectPos()
	{
		return targetArray[pivot].transform.position;
	}
	
	void Update () 
	{
		if(bRotationSpot)
		{
	        
			int MAX_POINT = targetArray.Length;
	
			_FTime += Time.deltaTime;
			// The highlight moves at most one step per frame: with _Value 1 and _FTime 1.3, pivot
			// advances once and _FTime keeps the 0.3 remainder.
			if (_FTime > _Value)
			{
				pivot = (pivot + 1) % MAX_POINT;
				_FTime %= _Value;
				for(int i=0; i<MAX_POINT; ++i)
				{
					if (pivot == i)
					{
						targetArray[i].SetSpotPos(true);
					}
					else
					{
						targetArray[i].SetSpotPos(false);
					}
				}
			}

		}
	}
	
}
