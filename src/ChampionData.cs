using UnityEngine;
using System.Collections.Generic;

//순위 데이터
public class ChampsRankData
{
	/// <summary>
	/// A row index in the list, kept apart from ranking.
	/// </summary>
	public int uIndex;//이건 그냥 리스트 데이터에 보는 순위 인덱스
	
	public int ranking;
		
	public string nickName;
	
	public string country;
    	
	public int userLv;
	
	public long userid;
	
	public int goldCount;
	public int silverCount;
	public int bronzeCount;
	
	// 점수
	public int score;
	
	//key 챔피언 상세 보기에 사용 하는 전용 userID
	//미션 같은거에서 보상 보낼때 사용하는 key값
	//이값이 들어옵니다
	public string so_userid;
	//그에 따른 타입
	//0 = user
	public int soType;
	
	public string profileURL;//추가
}

/// <summary>
/// The request takes its rank type from the popup when it is built, so set rankType before creating
/// it.
/// </summary>
public class Json_7301 : UnityJsonDataHeader // 일별 순위(0),  주간 순위(1),  월간순위(2)
{
    public int type;

    public Json_7301()
    {
        type = ChampionShipPopup.Instance.rankType;
    }

}


// 로비에서 각 타입별 나라 탑의 데이터를 가져온다.
public class Result_7301 : Result_JsonBase
{
    public Result_7301.Result_7301_Data data;

    // 각 타입별 나라 탑의 데이터
	
	public class Result_7301_Data
	{
		public List<ChampsRankData> list;
	
		#region Start Pannel
		public int times;		//보상 지급 : 서버 가동 시간 
		public long endTime; 	// 옵션
		#endregion
		public int myRank;
		public int myScore;
	}
}

public class Result_7302 : Result_JsonBase
{
    public Result_7302.Result_7302_Data data;

    public class Result_7302_Data
    {
        public List<ChampsRankData> list;

		public int myRank;
		public int myPoint;

    }
}

#region // 7303
public class Result_7303 : Result_JsonBase // 과거 1위 무조건 10위권 까지 데이터를 준다.
{
    public Result_7303.Result_7303_Data data;

    public class Result_7303_Data
    {
        public List<ChampsRankData> list;
		
		public int times;
		public string updateDay;
    }
}

#endregion
