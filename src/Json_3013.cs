/*
 * Request body stamped with RF2Facebook_Json's date integer when it is constructed.
 */
using UnityEngine;

public class Json_3013 : UnityJsonDataHeader
{
	public Json_3013()
	{
		today = RF2Facebook_Json.nowDateToInt();
	}
	public int today;
}
