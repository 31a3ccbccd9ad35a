/*
 * Result shape holding a list of package entries together with a store version and event flag.
 * Each entry pairs an ID and name with rod, line and lure IDs, a lure count, two price amounts and
 * a sale value.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class PackageData
{
	public int packageID;
	public string packageName;

	public int rodID;
	public int lineID;
	public int lureID;
	public int lureCount;
	public int bucks;
	public int eventBucks;
	public int sale;	//	할인율
}

public class Result_6016 : Result_JsonBase
{
	public Result_6016_Inner		data;

	#region Nested type: Result_6016_Inner

	public class Result_6016_Inner
	{
		public List<PackageData>	packageStoreList;
		public int					storeVer;
		public int					eventFlag;
	}

	#endregion

}
