using UnityEngine;

/// <summary>
/// Friend gift point totals and how many gifts are left.
/// </summary>
public class Result_3013 : Result_JsonBase
{
	public Result_3013_Data data;
	public class Result_3013_Data
	{
		public int fPoint; //총 포인트
		public int sendCount; //현재 친구에게 선물할 수 있는 수
		public int fPointNow; //이번 선물로 모을 수 있는 포인트
		public int sendCountNow; //이번 선물로 보낼 수 있는 수
	}
}
