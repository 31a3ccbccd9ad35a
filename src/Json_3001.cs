/*
 * Request body carrying one friendsID string besides the inherited header.
 */
using UnityEngine;

public class Json_3001 : UnityJsonDataHeader
{
	public string friendsID { get; set; }
}
