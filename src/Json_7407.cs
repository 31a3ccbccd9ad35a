/*
 * Sends a battleIndex, and the result returns a bucks count.
 */
using UnityEngine;

public class Json_7407:UnityJsonDataHeader
{
	public long battleIndex {get;set;}
}

public class Result_7407:Result_JsonBase
{
	public class Result_7407_Data
	{
		public int bucks;
	}

	public Result_7407_Data data;
}
