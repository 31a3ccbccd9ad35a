/*
 * Json_7405 sends a bUserIndex. Result_7405 returns a battle index, energy values, BattleUserInfo
 * for both sides and the b_user battle log.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_7405:Result_JsonBase
{
	public class Result_7405_Data
	{
		public long battleIndex = 0;
		
		public int other_battle = 0;		//상대방 배틀 여부 (false, true)
		
		/// <summary>
		/// Kept as a single string, not a list.
		/// </summary>
		public string fishList;
		public int useEnergy = 0;
		public int myEnergy = 0;
		
		public BattleUserInfo my_user_info = null;
		public BattleUserInfo b_user_info = null;
		
		public List<BattleLog> b_user_battle_log = null;
	}
	
	public Result_7405_Data data = null;
}
public class Json_7405:UnityJsonDataHeader
{
	public int bUserIndex {get;set;}
}
