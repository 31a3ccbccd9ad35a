using UnityEngine;


/// <summary>
/// Equipped items of the user viewed through 7304.
/// </summary>
public class Result_7304 : Result_JsonBase
{
	public Result_7304_Data data;
	public class Result_7304_Data
	{
		/// <summary>
		/// 유저의 레벨
		/// </summary>
		public int userLv;
		/// <summary>
		/// 유저가 장착 중인 낚시대 타입
		/// </summary>
		public int rodID;
		/// <summary>
		/// 유저가 장착 중인 낚시대 레벨
		/// </summary>
		public int rodLv;
		/// <summary>
		/// 유저가 장착 중인 낚시줄 타입
		/// </summary>
		public int lineID;
		/// <summary>
		/// 유저가 장착 중인 낚시줄 레벨
		/// </summary>
		public int lineLv;
		/// <summary>
		/// 유저가 장착 중인 미끼 타입
		/// </summary>
		public int lureID;
		/// <summary>
		/// 유저가 장착 중인 릴 타입
		/// </summary>
		public int reelID;
	}
}
