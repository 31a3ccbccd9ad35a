/// <summary>
/// Ids of the popup messages (Data/Popup) that the code names by meaning rather than by number.
/// </summary>
public class RF2UI_Popup_Contents
{
	public enum E_CONTENT
	{
		RIVAL_TOKEN_NOT_ENOUGH = 10140,	// not enough rival tokens
		REPAIR_ALL = 10141,				// repair the equipped gear for {0} coins?
		BUY_BUCKS = 10142,				// buy it for {0} bucks?
		BUY_COINS = 10143,				// buy it for {0} coins?
		REALLY_BUCKS = 10144,			// spend {0} bucks?
		REALLY_RING = 10145,			// spend {0} rings?
		SELL_AQUA_ALL = 10146,			// sell every fish for {0} coins and {1} bucks?
		TRIALPAY_EARNED = 10147,		// you earned {0} bucks
	}
}
