/*
 * Request body that copies Friend_Panel.ADDREQUEST_USERINDEX when constructed, so set that first.
 */
using UnityEngine;

public class Json_3008 : UnityJsonDataHeader {
	public Json_3008()
	{
		fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
	}

	public int fuserIndex;
}
