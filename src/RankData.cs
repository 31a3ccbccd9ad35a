using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rank API를 통신할때 사용하는 데이터 정보
/// 
/// </summary>
public class RankData
{
	/// <summary>
	/// The name of the user.
	/// </summary>
	public string userName;
	/// <summary>
	/// User Country
	/// </summary>
	public string country;
	/// <summary>
	/// The user lv.
	/// </summary>
	public int userLv;
	/// <summary>
	/// The score.
	/// </summary>
	public float score;

	/// <summary>
	/// The parameterless constructor leaves this null, while the other string fields start out
	/// empty.
	/// </summary>
	public string profileURL;

	/// <summary>
	/// Defaults: empty strings, level 0 and score 0; profileURL is not set here.
	/// </summary>
	public RankData ()
	{
		userName = string.Empty;
		country = string.Empty;
		userLv = 0;
		score = 0.0f;
	}

	/// <summary>
	/// Parameter order (name, lv, score, country, url) differs from the field order, so callers
	/// should check positions, especially score against lv.
	/// </summary>
	public RankData (string name, int lv, float s, string ccode, string imgUrl)
	{
		userName = name;
		userLv = lv;
		score = s;
		country = ccode;
		profileURL = imgUrl;
	}
}
/// <summary>
/// Class as data container, contains all information
/// got from Tournament Rank API
/// </summary>
public class TournamentRankData
{
	/// <summary>
	/// The rank list.
	/// </summary>
	public List<RankData>	rankList = new List<RankData>();
	/// <summary>
	/// My ranking.
	/// </summary>
	public int myRanking;
	
	/// <summary>
	/// The my score.
	/// </summary>
	public float myScore;	
}

/// <summary>
/// Album rank within Album Ranking API.
/// </summary>
public class AlbumRankingData
{
	
	/// <summary>
	/// Numeric user id; it defaults to 0 and is kept apart from the string so_userid.
	/// </summary>
	public long userid;
	/// <summary>
	/// The name of the user.
	/// </summary>
	public string firstname;

	public float fishrecord;

	/// <summary>
	/// -1 is the default when no social id is given, and soType likewise defaults to -1.
	/// </summary>
	public string so_userid;
	
	public int soType;
	
	/// <summary>
	/// Unlike RankData, every field is set here, profileURL included.
	/// </summary>
	public AlbumRankingData()
	{
		userid = 0L;
		firstname = string.Empty;
		fishrecord = 0.0f;
		so_userid = "-1";
		soType = -1;
		profileURL = string.Empty;
	}

	public AlbumRankingData(long uId, string uName, float record, string mSo_userid, int mSotype, string imgUrl)
	{
		userid = uId;
		firstname = uName;
		fishrecord = record;
		so_userid = mSo_userid;
		soType = mSotype;
		profileURL = imgUrl;
	}

	public string profileURL;
}
