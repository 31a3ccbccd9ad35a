/*
 * Entry reply: comma-separated fish and grade pairs, challenge counts, the run index and remaining
 * energy.
 */
using UnityEngine;

public class Result_9010 : Result_JsonBase {

	public Result_9010_Data data;

	public class Result_9010_Data {
		public string fishList;
		public int challengeCount;
		public int maxChallenge;
		public long challengeIDX;
		public int myEnergy;
		public int useEnergy;
	}

}
