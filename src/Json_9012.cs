/*
 * Packet 9012 reports a finished run's challenge index, fish count and time; Result_9012 returns
 * the player's updated level, experience, energy and points.
 */
using UnityEngine;

public class Json_9012 : UnityJsonDataHeader {

	public long challengeIDX { get; set;}
	public int fishCount { get; set;}
	public int battleTime { get; set;}
}

public class Result_9012 : Result_JsonBase {

	public Result_9012_Data data;

	public class Result_9012_Data {
		public int myLv;
		public int uExp;
		public int nExp;
		public int tExp;
		public int myEnergy;
		public long myEnergyTime;
		public int plusRP;
		public int myRP;
	}
}
