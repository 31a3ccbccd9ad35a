/*
 * Request body whose nickname is copied from Friend_Panel.FIND_NICKNAME at construction.
 */
using UnityEngine;

public class Json_3007 : UnityJsonDataHeader {
	public Json_3007()
	{
		nickname = Friend_Panel.Instance.FIND_NICKNAME;
	}
	public string nickname;
}
