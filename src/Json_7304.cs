/*
 * Request body naming, by user index, whose equipped items to fetch.
 */
using UnityEngine;

public class Json_7304 : UnityJsonDataHeader
{
	public int viewUserIndex { get; set; }
}
