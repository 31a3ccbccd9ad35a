/*
 * Request body holding a battleIndex and a bUserIndex.
 */
using UnityEngine;

public class Json_7409:UnityJsonDataHeader
{
	public long battleIndex {get;set;}
	public int bUserIndex {get;set;}
}
