using UnityEngine;

/// <summary>
/// Keeps the lobby red dots: the gacha button while a free draw is due, the inventory button while
/// equipped gear can be upgraded.
/// </summary>
public class ReddotManager : MonoBehaviour
{
	/// <summary>
	/// Server times (ms) of the next free normal and special draw, from the last gacha reply.
	/// </summary>
	public long normalGotchaTime = 0;
	public long specialGotchaTime = 0;

	public GameObject goGotchaRedDot;
	public GameObject goInvenRedDot;

	private static ReddotManager inst = null;
	public static ReddotManager Instance
	{
		get
		{
			if (inst == null)
			{
				inst = FindObjectOfType(typeof(ReddotManager)) as ReddotManager;
				if (inst == null)
				{
					GameObject go = new GameObject("ReddotManager");
					DontDestroyOnLoad(go);
					inst = go.AddComponent<ReddotManager>();
				}
			}
			return inst;
		}
	}

	public void SetRedDot(long nowMs)
	{
		goGotchaRedDot.SetActive(nowMs >= normalGotchaTime || nowMs >= specialGotchaTime);
	}

	public void SetInvenRedDot()
	{
		Inventory inven = Player.Instance().Inventory;
		goInvenRedDot.SetActive(inven.GetCanUpgradeRod() || inven.GetCanUpgradeLine());
	}
}
