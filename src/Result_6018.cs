/*
 * Result data giving bucks and coin amounts and the rod, line and lure IDs, each paired with a
 * long index value. It also carries a lure count and two extra coin amounts for rod and line.
 */
using JsonFx.Json;
using UnityEngine;

public class Result_6018 : Result_JsonBase
{
	public Result_6018_Inner		data;

	#region Nested type: Result_6018_Inner

	public class Result_6018_Inner
	{
		public int					myBucks;
		public int					myCoin;
		public int					rod_id;
		public long					rod_index;
		public int					line_id;
		public long					line_index;
		public int					lure_id;
		public long					lure_index;
		public int					lure_count;

		public int					plus_rod_coin;
		public int					plus_line_coin;
		
	}

	#endregion

}
