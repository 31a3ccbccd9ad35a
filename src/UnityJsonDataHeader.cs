using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Common fields sent with every request; each Json_ packet below adds its own fields.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class UnityJsonDataHeader
{
	public string comm{get;set;}		// string	<= 명령어
	public string facebookid{get;set;} // string	<= 페이스북 ID
	public string idfa{get;set;} // string	<= iOS idfa
	public int userIndex{get;set;}
    public int gamever{get;set;}		// int		<= 앱버전
    public int gameid{get;set;}			
    public long time{get;set;}			// long		<= 서버시간(ms)    
	
	public string phoneNum{get;set;}	// string	<= 폰번호
	public string countrycode{get;set;}	// string	<= 언어
	public string coCode{get;set;}		// string	<= 국가코드

	public void SetHeader(string _comm, string _facebookid, string _idfa, int _userIndex, int _gamever, int _gameid, long _time)
	{
		comm = _comm;
        facebookid = _facebookid;
		idfa = _idfa;
        userIndex=_userIndex;
        gamever = _gamever;
        gameid = _gameid;
        time = _time;

        // The phone number is always sent as "-1".
        phoneNum = "-1";
        // The language code comes from the table in GlobalData, indexed by the current app
        // language.
        countrycode = GlobalData.LangCode [GlobalData.AppLanguage];
        coCode = GlobalData.AppContryCode;
	}
}

//@ Result_GoogleProfile
public class Result_GoogleProfile
{
    public GoogleProfileData image;

    public class GoogleProfileData
    {
        public string url;
    }
}

//@ Json_2000 - Send Receipt
public class Json_2000 : UnityJsonDataHeader
{
    public int sIndex{get;set;}
    public int sCoin{get;set;}
    public string chargeStr{get;set;}
}

public class Json_2093 : UnityJsonDataHeader
{
	public string hack_msg{get;set;}
}

//@ Json_2004 - GET Profile
public class Json_2004 : UnityJsonDataHeader
{
	/// <summary>
	/// Read from encrypted prefs when the packet is created, so it reflects the setting at send
	/// time; 0 when unset.
	/// </summary>
	public int agreeFlag = EncryptedPlayerPrefs.GetInt("ProfileOpen_ONOFF", 0);
}

//@ Json_2005 - Item Use / GET
public class Json_2005 : UnityJsonDataHeader
{	
	public int itemindex{get;set;}
	public int itemcount{get;set;}
}

//@ Json_2060 - Set DATA
public class Json_2060 : UnityJsonDataHeader
{
	public int getSC{get;set;}		// int		<= 소셜 코인 획득
	public int getBucks{get;set;}	// int		<= 벅스 획득
	public int fishid{get;set;}		// int		<= 물고기 ID    
	public int fishgrade{get;set;}	// int		<= 물고기 등급
	public string fishwe{get;set;} // string	<= 물고기 무게    
	public int bigfishFlag{get;set;} // int		<= 자이언트 물고기 여부 return 1 잡음, 0 안잡음	
	
	public long rodIndex{get;set;}	// long		<= rodIndex
	public int rodDur{get;set;}		// int		<= rodDur
	public int rodUpgrade{get;set;} // int		<= rodUpgrade    
	
	public long lineIndex{get;set;}	// long		<= lineIndex
	public int lineDur{get;set;}	// int		<= lineDur
	public int lineUpgrade{get;set;} // int	<= lineUpgrade    
	public long lureIndex{get;set;}	// long		<= lureIndex

	public int gExp{get;set;}	// int		<= 게임 경험치    
	
	public int mapIndex{get;set;} // int		<= 전투시, 현재 맵 번호
	public int reeling{get;set;}	// int		<= (신청낚시!!) 어드밴스타입 체크 0: atk, 1: reels    
	public int tournamentFlag{get;set;}	// int		<= 토너먼트 대회 모드 (1 or 0)    
	public int powerUPFlag{get;set;} // int		<= 1번 낚시용 3배 뽕 신청/해제 (1 or 0)    
	/// <summary>
	/// The combo count is capped at 50, and 50 is sent as is.
	/// </summary>
	public int comboCount{get;set;} // int		<= 콤보 카운트 수치 (max값은 50 // 만약 50이면 50사용)    

	public int autoswipe{get;set;}	// int		<= 말풍선 사용 (1 or 0)        
	public int item408{get;set;}	// int		<= 사용횟수    
	public int item409{get;set;}	// int		<= 사용횟수    
	public int item410{get;set;}	// int		<= 사용횟수    

	public int getitem408{get;set;}	// int		<= 획득횟수    
	public int getitem409{get;set;}	// int		<= 획득횟수    
	public int getitem410{get;set;}	// int		<= 획득횟수    

	public int vipable{get;set;}	// int		<= vip 사용가능 여부 (return > 0  사용가능, 0 사용불가)    

	/// <summary>
	/// bSuccess holds the level and bIndex the pot index.
	/// </summary>
	public int bSuccess{get;set;}	// int		<= 낚시 철수 성공여부 ...... bSuccess: LV, bIndex: potIndex    
	public string bIndex{get;set;}	// string	<= potIndex, 
	public long battleTime {get;set;}// long (타임트라이얼만)    
	public long fishprice{get;set;}	// long		<= 물고기 가격(옥션)    
	public int str{get;set;}		// int		<= 물고기 peDamage    
	public int ten{get;set;}		// int		<= 물고기 peHealth    
	
	public string rodName{get;set;}	// string	<= RodName    
	public string lineName{get;set;} // string	<= LineName    
	
	/// <summary>
	/// feverCount increases by 0.1 per step until charging is done, starting from feverStPoint (1);
	/// feverGetPoint is the amount reached at the end of the battle.
	/// </summary>
	public int feverCount{get;set;}	// int		<= MyPoint 비교후 사용?	- 차징완료전까지 amount의 증가량	0.1
	public int feverStPoint{get;set;}// int		<= amount의 초기값	1
	public int feverGetPoint{get;set;}// int		<= 전투종료했을때의 amount 수치	기본피버에서 오른 amount 수치	feverPoint
	
	/// <summary>
	/// 1 means the boss battle was won and 0 means it was lost.
	/// </summary>
	public int crazySuc{get;set;}	// int		<= 0번 보스전 0이면 패배, 1이면 승리 (reel에서 사용)    
	public int crazyFail{get;set;}
}

//@ Json_2070 - Attendance
public class Json_2070 : UnityJsonDataHeader
{
	/// <summary>
	/// Day of the seven-day attendance cycle, 1 to 7.
	/// </summary>
	public int today { get;set;}	// int		<= 오늘 몇일째? (1 ~ 7)
}

//@ Json_3004 - Facebook Friends Profile
public class Json_3004 : UnityJsonDataHeader
{
	public long userid{get;set;}	// long		<= 가져올 프로필의 user 번호
}

//@ Json_3005 - FA Game RANK
public class Json_3005 : UnityJsonDataHeader
{
	public long userid{get;set;}	// long		<= 가져올 프로필의 user 번호
	public int today{get;set;}		// int		<= FA게임 랭킹 일별 (1 ~ 7)
}

//@ Json_3006 - vs Friends Battle
public class Json_3006 : UnityJsonDataHeader
{	
	public long userid{get;set;}		// long		<= 대전 상대 user 번호
	public long pIndex{get;set;}		// long		<= 보너스점수 user 번호    
	public int today{get;set;}		// int		<= 몇일	
}
