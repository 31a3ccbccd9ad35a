/*
 * Request body that adds only a bUserIndex to the header.
 */
using UnityEngine;

public class Json_7412 : UnityJsonDataHeader
{
	public int bUserIndex {get;set;}
}
