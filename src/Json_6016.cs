/*
 * Captures the shop manager's current store version and event flag when constructed.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_6016 : UnityJsonDataHeader
{
	public int storeVer;
	public int eventFlag;

	public Json_6016()
	{
		storeVer = ShopInvenMgr.Instance.storeVer;
		eventFlag = ShopInvenMgr.Instance.eventFlag;
	}
}
