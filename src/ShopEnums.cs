/// <summary>
/// Cash package bought, by its store price (for the purchase log and the item grant).
/// </summary>
public enum PACKAGE_TYPE
{
	PACK_NONE = 0,
	PACK_GEAR_110000,
	PACK_GEAR_33000,
	PACK_ITEM_11000,
	PACK_ITEM_33000,
}

/// <summary>
/// Package shop tab; the value is sent as the type of request 8008.
/// </summary>
public enum PACKAGESHOP_TYPE
{
	ITEM_PACK = 1,
	GEAR_PACK = 2,
	LEVEL_PACK = 3,
}

/// <summary>
/// Inventory tab opened from an equipment slot (the tab order of ShopInven: rod, line, lure, reel).
/// </summary>
public enum ItemType
{
	ROD = 0,
	LINE = 1,
	LURE = 2,
	LIFE8 = 3,
}

/// <summary>
/// Gear kind sent with an equip change.
/// </summary>
public enum TACKLE
{
	ROD = 0,
	LINE = 1,
	LURE = 2,
}

/// <summary>
/// Reward popup icons (the index SetRewardPopupIcon takes: 0 coin, 1 bucks, 7 energy).
/// </summary>
public enum RewardType
{
	COIN = 0,
	BUCK = 1,
}

public enum ITEM_TYPE
{
	ITEM_ENERGY = 7,
}

/// <summary>
/// Gacha prize ids: consumables are 400-499, currencies 500-999 (900 coins and 901 bucks as in
/// the other reward tables).
/// </summary>
public enum ITEM_ID
{
	FIXED_FRIENDSHIP_ITEM = 419,
	ANTILEAK_10M = 420,
	ANTILEAK_30M = 421,
	ANTILEAK_1H = 422,
	PURPLE = 900,
	GOLD = 901,
	BLUE = 902,
	FRIENDSHIP = 903,
	TEN_DEPE_RIG_POINT = 904,
}

/// <summary>
/// Keys of the store text table (UI_SystemFont.GetStore_Equip) used by the gear shop cards.
/// </summary>
public enum STORE_EQUIP_NUM
{
	AMOUNTOFHAVE = 23,
	SOLDOUTTXT = 24,
	EQUIPMSG_2 = 25,
	EQUIPMSG_3 = 26,
}
