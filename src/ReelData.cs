using UnityEngine;

/// <summary>
/// One reel skin, a component on a child of RF2UI_Control.mReelData (id 800 + child position):
/// its price, the server index once owned, and the bonuses it adds in battle.
/// </summary>
public class ReelData : MonoBehaviour
{
	public int id;
	public long longIndex;
	public int bucks;
	public float powerPlus;
	public float tensionPlus;
	public float flickActionPlus;
	public float flickTimePlus;
	public float reelPerfPlus;
	public float expGetPlus;

	public string ReelName_lang
	{
		get { return RF2UI_Control.instance().m_UI_SystemFont.getReelName(id); }
	}
}
