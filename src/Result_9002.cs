/*
 * Reply shape holding an energy value and a list of slot entries under data.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class Result_9002 : Result_JsonBase
{
	public Result_9002_Data data;
	#region inner class
	public class Result_9002_Data
	{
		public int energy;
		public List<AquaSlotData> aqua_list;
	}
	#endregion
}
