using System.Collections.Generic;

//타임어택
public class TournamentData
{
	/// <summary>
	/// Tells a timed-challenge entry apart from a target entry; the shared fields follow.
	/// </summary>
	public int tKind;				//현재 타임어택인지 타깃인지
	
	//공통 데이터
	public int tIndex;
	public int tMap;			//어떤 맵에서
	public int tFish;			//어떤 물고기를
	public int tType;			//레벨인지 횟수인지
	public int tDay;			//월, 화, 수...
	/// <summary>
	/// Start and end are held as plain ints; the unit is not fixed in this class.
	/// </summary>
	public int tStTime;	    	//시작 날짜
	public int tEndTime;	    //끝 날짜
	
	public bool tIsOpen;
	
	
	public int myRanking;
	public float myScore;
	public bool tIsResult;
}

public class Result_7100 : Result_JsonBase
{
	public Result_7100_Data data;

	public class Result_7100_Data
	{
		public int myTournament;
		public List<TournamentData> list;
	}
}

public class Json_7105 : UnityJsonDataHeader
{
	public int type;
	public int tIndex;
}
	
public class Result_7105 : Result_JsonBase
{
	public Result_7105_Data data;

	public class Result_7105_Data
	{
		/// <summary>
		/// Rank and score returned by the 7105 request, for the tournament given by type and
		/// tIndex.
		/// </summary>
		public int myRank;
		public float myScore;
	}
}
