/*
 * Tracks the selected stage as a number that cycles from 101 up to one below maxStage, wrapping at
 * both ends and switching the select-map mode to 1 on each step.
 */
using UnityEngine;
using RentaZaCSharp.String;
using RentaZaCSharp.Utils;
using RentaZaCSharp.Lib;

public class SelectMapControl_New : MonoBehaviour
{
	public enum eModeName
	{
		eMode_Normal,		
		eMode_EX
	}
	
	int currStage = 101;
	int maxStage = 117;
	int energyCode;
	
	public int MapIndex
	{
		get	{ return currStage; }
	}

	public int MAX_STAGE
	{
		get	{ return maxStage; }
	}
	
	public int SpendEnergyCode
	{
		set	{energyCode = value;}
		get	{return energyCode;}
	}
	
	public void SetStage(int index)
	{
		currStage = index;
	}
	
	public void NextStage()
	{
		// With maxStage 117, stepping from 116 gives 117 and wraps to 101; PrevStage from 101
		// wraps to 116. SetStage and setState apply no bounds.
		int num = currStage + 1;
		if(num == MAX_STAGE)
			num = 101;
		currStage = num;
		RF2UI_Control.instance().SetSelectMapMode(1);
	}
	
	public void PrevStage()
	{
		int num = currStage - 1;
		if(num < 101)
			num = MAX_STAGE - 1;
		currStage = num;
		RF2UI_Control.instance().SetSelectMapMode(1);
	}
	
	public void setState(int stage_num)
	{
		currStage = stage_num;
	}
}
