/*
 * Response holding a list of friend rows. Each row is handed to FriendID.SetFriendData, which
 * reads its profile, present, request and battle fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Result_3002 : Result_JsonBase
{
	public List<Result_3002_Data> GetData;
	public class Result_3002_Data
	{
		/// <summary>
		/// Defaults for fields a row may omit: so_userid "-1" and soType -1 match neither cache-key
		/// branch in FriendID, null battleData sends SetBattleBtn to its index checks, and zero
		/// indices give NoBattle.
		/// </summary>
		public Result_3002_Data()
		{
			username = string.Empty;
			userLv = 0;
			totalExp = 0;
			message = 0;
			fuserid = "0";
			lastPacketTime = 0;
			so_userid = "-1";
			soType = -1;
			profileURL = "0";
			questID = 0;
			myBIndex = 0;
			otherBIndex = 0;
			withBIndex = 0;
			fuserIndex = 0;
			otherDelTime = 0;
			battleData = null;
		}
		public string username { get; set; }
		public int userLv { get; set; }
		public int totalExp { get; set; }
		public int message { get; set; }
		public string fuserid;
		public int userIndex { get; set; }
		public long lastPacketTime { get; set; }
		public string so_userid { get; set; }
		public int soType { get; set; }
		public int sendtime;
		public bool requestFriend;
		public string profileURL;
		public int fuserIndex { get; set; }
		public int questID { get; set; }
		public long myBIndex { get; set; }
		public long otherBIndex { get; set; }
		public long withBIndex { get; set; }
		public long otherDelTime { get; set; }
		public Result_7414 battleData;
	}

}
