/*
 * Request body carrying a user id, a friend id and an integer today value.
 */
using UnityEngine;

public class Json_3000 : UnityJsonDataHeader
{
	public string userid { get; set; }
	public string friendID { get; set; }
	public int today { get; set; }
}
