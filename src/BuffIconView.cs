using UnityEngine;

/// <summary>
/// Buff icons of the battle screen (RF2UI_Control.BuffIconView_Grp).
/// </summary>
public class BuffIconView : MonoBehaviour
{
	// Slot of each buff item's icon in BuffIconView_Grp: 409 at 0, 410 at 1, 408 at 2.
	public enum BuffKind
	{
		TimeUp = 0,
		CoinUp = 1,
		ExpUp = 2,
	}
}
