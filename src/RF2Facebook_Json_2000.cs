/*
 * Nickname-change request, which copies GameMain.NewNickName when constructed, and its reply
 * holding the accepted name.
 */
using UnityEngine;

public class Json_2002 : UnityJsonDataHeader
{
	public Json_2002()
	{
		nickName = GameMain.Instance().NewNickName;
	}
	public string nickName { get; set; }
}

public class Result_2002 : Result_JsonBase
{
	public class Result_2002_Data
	{
		public string nickName;
	}
	public Result_2002_Data data;
}
