using UnityEngine;

public class InboxPindex : MonoBehaviour {
	//우편함에서 보상아이템 저장
	public long pIndex;
	/// <summary>
	/// 900 means no reward item until SetReward stores a real type.
	/// </summary>
	public int rewardItemType = 900; //NONE
	public int rewardItemAmount;
	// Use this for initialization
	void Start () {
	
	}
}
