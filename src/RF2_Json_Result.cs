/*
 * Response shapes whose public fields receive server JSON, each wrapping its payload in a nested
 * class under a field named data. JsonFx maps JSON keys to fields by name, so renaming a field
 * breaks reading that value. No logic runs here.
 */
using JsonFx.Json;

public class Result_4020: Result_JsonBase
{
	public Result_4020_Data data;
	public class Result_4020_Data
	{
		public int userindex;
		public string nickName;
		public int userLv;
		public int userExp;
		public int nextExp;
		public int totalExp;
		public int message;
		public int SC;
		public int energy;
		/// <summary>
		/// The three time fields are long, unlike the other numeric fields, which are int.
		/// </summary>
		public long energyTime;
		public int gauge;
		public int coin;
		public int fPoint;
		public int token;
		public int vipUse;
		public long vipEndTime;
		public long vipFreeEndTime;
		public int remainDay;
		public int vipMax;
		public int nickChangeAble;
		public int aos;
		public int ios;
		public int profileShowFlag;
		public int chargeCount;
	}
}

public class Result_4021: Result_JsonBase
{
	public Result_4021_Inner data;
	public class Result_4021_Inner
	{
		public int userindex;
		public string nickName;
		public int userLv;
		public int bucks;
		public int SC;
		public string lastCon;
		public int nickChangeAble;
	}
}

public class Result_4023: Result_JsonBase
{
	public Result_4023_Inner data;
	public class Result_4023_Inner
	{
		public int socialType;
		public string socialID;
		/// <summary>
		/// userid is a string here, the same type Json_4023 sends.
		/// </summary>
		public string userid;
	}
}
