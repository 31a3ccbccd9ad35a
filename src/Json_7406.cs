using UnityEngine;

public class Json_7406:UnityJsonDataHeader
{
	/// <summary>
	/// Must match the battleIndex returned in Result_7405 for this match.
	/// </summary>
	public long battleIndex {get;set;}
	public int fishid {get;set;}		//fishID
	public int fishgrade {get;set;}		//fishgrade
	public string fishwe {get;set;}		//무게
	public int bSuccess {get;set;}		//캐치성공(true), 캐치실패(false)
	public int battleTime {get;set;}	//RTT Ms
	public int reeling {get;set;}		//현재갯수
	public int powerUPFlag {get;set;}	//파워업 사용 유무
	public int comboCount {get;set;}		//킬카운트
}
