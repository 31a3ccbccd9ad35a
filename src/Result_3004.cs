/*
 * Response wrapping a list of invited-friend entries under data.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_3004 : Result_JsonBase
{
	public Result_3004_Data data;
	public class Result_3004_Data
	{
		public List<InvitedFriendData> friend_list;
	}
}
