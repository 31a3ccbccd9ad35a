/*
 * Reply to a paid challenge reset: new challenge counts and the player's remaining bucks.
 */
using UnityEngine;

public class Result_9014 : Result_JsonBase {

	public Result_9014_Data data;

	public class Result_9014_Data {
		public int challengeCount;
		public int maxChallenge;
		public int myBucks;
	}

}
