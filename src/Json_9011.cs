/*
 * Fields of packet 9011, which TimeAttackManager sends after every caught or failed fish.
 */
using UnityEngine;

public class Json_9011 : UnityJsonDataHeader {

	public long challengeIDX { get; set;}
	public int fishid { get; set;}
	public int fishgrade { get; set;}
	public string fishwe { get; set;}
	public int bSuccess { get; set;}
	public int battleTime { get; set;}
	public int reeling { get; set;}
}
