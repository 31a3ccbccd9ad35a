/*
 * Captures the store version, event flag and purchase package ID from the shop manager once, in
 * the constructor, so later changes in the manager are not reflected.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_6018 : UnityJsonDataHeader
{
	public int storeVer;
	public int eventFlag;
	public int packageID;

	public Json_6018()
	{
		storeVer = ShopInvenMgr.Instance.storeVer;
		eventFlag = ShopInvenMgr.Instance.eventFlag;
		packageID = ShopInvenMgr.Instance.buyPackageID;
	}
}
