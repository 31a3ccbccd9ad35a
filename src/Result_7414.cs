using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The nested class is named 7404 but is the 7414 battle result data.
/// </summary>
public class Result_7414 : Result_JsonBase
{
	public Result_7404_Data data;
    public class Result_7404_Data
	{
        public int viewResult;	        /// 1 : 전투 완료, 착용 아이템 표시
		/// <summary>
		/// SetBattleBtn also treats any value other than 1 or 2 as a loss.
		/// </summary>
		public int result;				/// 1: WIN, 2: Draw, 3: Lose
		public int myToken;				/// 획득할 토큰
		public int myGetToken;			/// 획득한 토큰
		public int myCount;				/// 공격한 회수
		public int myTime;				/// 총 획득시간
		public int otherCount;			/// 수비한 회수
		public int otherTime;			/// 총 획득 시간
		public int otherGetToken;		/// 획득한 토큰
		public int battle_round;		///배틀로그 round
		public int myLv;				///내 레벨
		public int plusExp;				///획득 경험치
		public int uExp;				///배틀 후 유저의 경험치
		public int nExp;				///다음 레벨이 되기위한 경험치
		public int tExp;				///배틀로그 총 경험치
        public int myEnergy;            ///내 에너지
        public long myEnergyTime;       ///내 에너지 충전 시간
		public List<BattleLog> my_battle_log;
		public List<BattleLog> other_battle_log;

    }
}
