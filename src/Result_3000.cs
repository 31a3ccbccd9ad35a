/*
 * Response data holding two invite counts and an energy value.
 */
using UnityEngine;

public class Result_3000 : Result_JsonBase
{
	public Result_3000_Data data;
	public class Result_3000_Data
	{
		public int inviteCount { get; set; }
		public int todayInviteCount { get; set; }
		public int energy { get; set; }
	}
}
