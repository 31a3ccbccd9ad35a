using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The signed-in account: currencies, energy and its recharge timer, rank and exp, VIP state, the
/// consumable use flags, the set-the-hook gauge, best fish sizes, album quests and the Inventory.
/// The login reply (4020) and the later server replies fill it; the screens and the battle read
/// and change it.
/// </summary>
public class Player : MonoBehaviour
{
	// One energy point comes back every 5 minutes, up to MaxEnergy.
	public const long ENERGY_CHARGE_TIME = 5 * 60 * 1000;
	// Strength / tension boosters (items 413 / 414) raise the stat by 10% for one battle.
	const float BOOSTER_RATE = 1.1f;
	const int MAP_COUNT = 16;

	public ObscuredInt Coins;
	public ObscuredInt Bucks;
	public ObscuredInt GotchaPoint;		// rings
	public ObscuredInt Energy;
	// New totals that wait for the reward popup or the buy effect to show them.
	public int GetTempCoins;
	public int GetTempBucks;
	public int FriendPoint;
	public int GaPoint;
	public int ChargeCount;

	public int MaxEnergy = 50;
	public long EnergyTime;				// UTC ms at which the next energy point comes, 0 when full
	public bool CheckEnergy;			// the recharge timer runs once the login has set the energy
	public string EnergyCheckTime = string.Empty;
	public long HotTimeEndTime;
	public int HotTimeHotEnergy;

	public RankManager rankMan = new RankManager();
	public float CurExp;
	public float NextExp = 1f;
	public float TotalExp;
	public bool IsLevelUp;
	public int WorldRanking;
	public int BeforeWorldRanking;
	public int TotalRivalBattleRound;

	public bool IsVIP;
	public bool IsFreeVIP;
	public long VipEndTime;
	public long VipFreeEndTime;
	public int VipEnergy;
	public int VipRemainDays;

	public Inventory Inventory = new Inventory();
	public AlbumQuest AlbumQuestInfo = new AlbumQuest();
	public int[] IsMapOpen = new int[MAP_COUNT];	// 1 = opened apart from the main quest
	Dictionary<int, float> bestFishSize = new Dictionary<int, float>();

	// Use flags of the consumables, by item id.
	public bool UseReelItem;			// 408
	public bool UsePeromon;				// 409
	public bool UseLuckyItem;			// 410
	public bool UseLineCoating;			// 412
	public bool UseStrengthBooster;		// 413
	public bool UseTensionBooster;		// 414
	public bool UseEXPBooster;			// 415
	public bool UseOnePeromon;
	public bool UseOneLuckyItem;
	public bool StrengthBooster;		// booster taken for the current battle
	public bool TensionBooster;
	bool bSavedUseItem;
	bool[] savedUseItem = new bool[3];

	public int QuickItemPrice417;
	public int QuickItemPrice418;

	public float SetTheHookBarValue;	// fever gauge, 0 to 1
	public float SavedSetTheHookBarValue;
	public float PowerUpDistanceKeepTime;
	public int TempPowerUpStr;			// power item bonus, cleared after each cast
	public int PlusPower;
	public int PlusTension;
	public int PlusLimit;

	public bool IsShowEquipMentPreView;
	public string EquipCheckNickName;
	public int EquipCheckUserIndex;

	private static Player inst = null;
	public static Player Instance()
	{
		if (inst == null)
		{
			inst = FindObjectOfType(typeof(Player)) as Player;
			if (inst == null)
			{
				GameObject go = new GameObject("Player");
				DontDestroyOnLoad(go);
				inst = go.AddComponent<Player>();
			}
		}
		return inst;
	}

	void Awake()
	{
		if (inst == null)
			inst = this;
	}

	void Start()
	{
		Inventory.InitInventory();	// the gear catalogs (the reels are the UI's), which the inventory screen is built from at login
	}

	public int Rank
	{
		get { return rankMan.CurRank; }
	}

	public bool IsBeginner
	{
		get { return Rank < 5; }
	}

	public bool IsTotalVIP
	{
		get { return IsVIP || IsFreeVIP; }
	}

	public int QuickItemCount417
	{
		get { return Inventory.GetItemCountFromID(417); }
		set { Inventory.SetItemData(417, value); }
	}

	public int QuickItemCount418
	{
		get { return Inventory.GetItemCountFromID(418); }
		set { Inventory.SetItemData(418, value); }
	}

	// Reel power in battle: rod, lure and reel bonuses, the power item and the strength booster.
	public float Power
	{
		get
		{
			float power = Inventory.GetEquipRodData().power + PlusPower + TempPowerUpStr + RF2UI_Control.instance().GetReelPlus(0);
			LureData lure = Inventory.GetEquipLureData();
			if (lure != null)
				power += lure.powerPlus;
			if (StrengthBooster)
				power *= BOOSTER_RATE;
			return power;
		}
	}

	// Line tension the fish may reach before the line breaks.
	public float Tension
	{
		get
		{
			float tension = Inventory.GetEquipLineData().tension + PlusTension + RF2UI_Control.instance().GetReelPlus(1);
			LureData lure = Inventory.GetEquipLureData();
			if (lure != null)
				tension += lure.tensionPlus;
			if (TensionBooster)
				tension *= BOOSTER_RATE;
			return tension;
		}
	}

	/// <summary>
	/// Clears what belongs to the previous account and reloads the gear catalogs; the login reply
	/// then fills in the rest.
	/// </summary>
	public void Reset()
	{
		Inventory.Reset();
		QuickItemPrice417 = Inventory.GetItemDataFromID(417).bucks;
		QuickItemPrice418 = Inventory.GetItemDataFromID(418).bucks;
		AlbumQuestInfo.ClearList();
		bestFishSize.Clear();
		IsMapOpen = new int[MAP_COUNT];
		UseReelItem = UsePeromon = UseLuckyItem = false;
		UseOnePeromon = UseOneLuckyItem = false;
		StrengthBooster = TensionBooster = false;
		bSavedUseItem = false;
		SetTheHookBarValue = SavedSetTheHookBarValue = 0f;
		PowerUpDistanceKeepTime = 0f;
		TempPowerUpStr = 0;
		CheckEnergy = false;
	}

	// Only checks that the balance covers a change (delta < 0 for a price); the server reply sets
	// the new balance.
	public bool Change_Bucks(int delta)
	{
		return Bucks + delta >= 0;
	}

	public bool Change_Coins_Check(int delta)
	{
		return Coins + delta >= 0;
	}

	public void Change_Coins(int delta)
	{
		Coins += delta;
	}

	public void RemoveItemFromID(int id, int count)
	{
		Inventory.RemoveItemByID(id, count);
	}

	// A sold rod or line goes back to the catalog as not owned.
	public void RemoveRodFromIndex(int index)
	{
		RodData rod = Inventory.GetRodDataFromIndex(index);
		rod.longIndex = 0;
		rod.CurCount = 0;
		rod.SetUpgradeLevel(0);
		rod.CurDuration = rod.CurMaxDuration = rod.duration;
		Inventory.SortRod();
	}

	public void RemoveLineFromIndex(int index)
	{
		LineData line = Inventory.GetLineDataFromIndex(index);
		line.longIndex = 0;
		line.CurCount = 0;
		line.SetUpgradeLevel(0);
		line.CurDuration = line.CurMaxDuration = line.duration;
		Inventory.SortLine();
	}

	public float GetBestFishSize(int fishIndex)
	{
		float size;
		bestFishSize.TryGetValue(fishIndex, out size);
		return size;
	}

	public void SetBestFishSize(int fishIndex, float size)
	{
		bestFishSize[fishIndex] = size;
	}

	#region consumable use flags
	// The flags of slots 0-2 (items 408-410) are kept per user on the device.
	string UseItemKey(int userIndex, int slot)
	{
		return "UseItem_" + userIndex + "_" + slot;
	}

	public void LoadUseItemState(int userIndex)
	{
		UseReelItem = PlayerPrefs.GetInt(UseItemKey(userIndex, 0), 0) == 1;
		UsePeromon = PlayerPrefs.GetInt(UseItemKey(userIndex, 1), 0) == 1;
		UseLuckyItem = PlayerPrefs.GetInt(UseItemKey(userIndex, 2), 0) == 1;
	}

	public void ChangeUseItemState(int userIndex, int slot, bool bUse)
	{
		PlayerPrefs.SetInt(UseItemKey(userIndex, slot), bUse ? 1 : 0);
		PlayerPrefs.Save();
	}

	// Rival and time attack battles use no items: the flags are put aside and turned off until
	// RestoreUseItem.
	public void SaveUseItem()
	{
		if (bSavedUseItem)
			return;
		savedUseItem[0] = UseReelItem;
		savedUseItem[1] = UsePeromon;
		savedUseItem[2] = UseLuckyItem;
		UseReelItem = UsePeromon = UseLuckyItem = false;
		bSavedUseItem = true;
	}

	public void RestoreUseItem()
	{
		if (!bSavedUseItem)
			return;
		UseReelItem = savedUseItem[0];
		UsePeromon = savedUseItem[1];
		UseLuckyItem = savedUseItem[2];
		bSavedUseItem = false;
	}
	#endregion

	#region energy
	void Update()
	{
		long now = GotchaUI.UtcNowMilliseconds;
		if (HotTimeEndTime > 0 && HotTimeEndTime <= now)
			HotTimeEndTime = 0;

		if (!CheckEnergy)
			return;
		if (Energy >= MaxEnergy)
		{
			EnergyTime = 0;
			EnergyCheckTime = string.Empty;
			return;
		}
		if (EnergyTime <= 0)
			EnergyTime = now + ENERGY_CHARGE_TIME;
		while (EnergyTime <= now && Energy < MaxEnergy)
		{
			Energy++;
			EnergyTime += ENERGY_CHARGE_TIME;
		}
		EnergyCheckTime = GlobalData.Instance().getReminTimeMMSS(EnergyTime);
	}

	// Notification (id 0) for when the energy is full again, if notifications are on.
	public void SetEnergyAlarm()
	{
		Support.cancelAlarm(0);
		if (PlayerPrefs.GetInt("ARSTATE", 1) == 0 || Energy >= MaxEnergy || EnergyTime <= 0)
			return;
		long remain = EnergyTime - GotchaUI.UtcNowMilliseconds + (MaxEnergy - Energy - 1) * ENERGY_CHARGE_TIME;
		Support.setAlarm(0, (int)(remain / 1000), RF2UI_Control.instance().m_SourceTextData.GetAlarmMsg());
	}
	#endregion
}
