// The server stand-in's state: the accounts it keeps (saved whole to the state file) and the game's
// data files it reads (gear, items, fish).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class State
	{
		public int NextIndex = 1;
		public long NextItem = 1;
		public List<Account> Accounts = new List<Account>();
		public Dictionary<string, int> SignIns = new Dictionary<string, int>();	// the sign-in type the client last named for each sign-in id (4023)
		public long EventEnd;		// UTC ms the events end (0: the current week's end)
		public int F801 = 8, F802 = 2;	// the gold fish event's odds (percent) that a bite is gold fish 801 or 802
		public int TournamentStart, TournamentEnd = 2400;	// the day's tournament hours (HHMM, local time as the client reads them); past its end, its result
		public long Started = Server.Now;	// UTC ms the server began (the championship's weeks count from it)
		public long RivalWeek;		// UTC ms the league season began (its week's start; 0 none yet)
		// The server state's reply (2080): its notices (nIndex, bodyURL, action, redirectURL, stTime, endTime); a
		// maintenance ret instead of 1 (90 maintenance, 80 with a link, 81 login blocked) with its texts; a newer game
		// version than the client's (0: none) and whether the update is forced.
		public List<Dictionary<string, object>> Notices = new List<Dictionary<string, object>>();
		public int Maintenance, Version, ForceUpdate;
		public Dictionary<string, object> MaintenanceData;
	}

	/// <summary>One owned piece of gear or a stack: kind 0 rod, 1 line, 2 lure, 3 reel.</summary>
	public class Gear
	{
		public long Index;
		public int Kind, Id, Level, Count;
		public float Dur;
	}

	public class Fish
	{
		public long Index;
		public int Id, Grade, Price;
		public string We = "0";
	}

	public class Mail
	{
		public long Index;
		public int Type, RewardId, Amount;
		public long ExpTime;
		public string From = "";
	}

	public class AquaSlot
	{
		public int Position, FishId, Grade, GrowType, BasePrice, GrowPrice, BonusReward, Lock;
		public string We = "0";
		public long Start, End;
	}

	public class Battle
	{
		public long Index;
		public int Other, Count, Time;
		public List<JObject> Log = new List<JObject>();
		public JObject Result;		// the reply of its end, seen again later
		public bool Friend, Seen;	// a friend battle; its answer's result seen by its player
		public long Answers;		// the friend's battle (waiting for an answer) that this one answers
	}

	public class Account
	{
		public int Index, SocialType;
		public string Key = "", NickName = "", ProfileURL = "", Country = "US";
		public bool TempNick = true;	// the nickname may still be changed, once (nickChangeAble)
		public int Level = 1, Exp, TotalExp, Coins, Bucks, Token, FPoint, Energy, Gauge, ChargeCount;
		public long EnergyTime;
		public int Message = 1, ProfileShow;
		public long[] Equip = new long[4];
		public List<Gear> Gear = new List<Gear>();
		public Dictionary<int, int> Items = new Dictionary<int, int>();
		public List<Fish> Tank = new List<Fish>();
		public Dictionary<int, int> Caught = new Dictionary<int, int>();			// fish id -> count
		public Dictionary<int, int> WeekCaught = new Dictionary<int, int>();		// the championship's week (1, 2...) -> catches
		public Dictionary<int, float> Best = new Dictionary<int, float>();		// fish id -> best weight
		public Dictionary<int, int> QuestCount = new Dictionary<int, int>();	// main quest id -> progress
		public List<int> QuestDone = new List<int>();		// main quest ids, once per clear (a star each)
		public Dictionary<int, int> Counters = new Dictionary<int, int>();		// named counts (missions, events...)
		public HashSet<int> SpotDone = new HashSet<int>();
		public Dictionary<int, HashSet<int>> SpotFish = new Dictionary<int, HashSet<int>>();
		public int[] DailyFish = new int[3];
		public long DailyReset;
		public int DailyLeft = 3;
		public List<int> Friends = new List<int>();
		public List<int> Requests = new List<int>();			// users asking to be friends
		public Dictionary<int, int> GiftSent = new Dictionary<int, int>();	// friend -> day sent
		public List<Mail> Mails = new List<Mail>();
		public int AttendDay, AttendCount, InviteCount;
		public Dictionary<string, long> Invited = new Dictionary<string, long>();	// platform friend invited -> UTC ms the invite may be sent again
		public List<AquaSlot> Aqua = new List<AquaSlot>();
		public int AquaLimit = 4;
		public int RivalPoint, RivalWin, RivalLose, RivalDraw, RivalRound;
		public JObject RivalLast;		// the last season's result (7403, 7410), shown once (RivalResult 1 until then)
		public int RivalResult;
		public List<Battle> Battles = new List<Battle>();
		public int TaRound, TaTime;
		public long TaIndex;
		public Dictionary<int, float> Tournament = new Dictionary<int, float>();	// map -> best score
		public Dictionary<int, int> Bought = new Dictionary<int, int>();		// shop or package index -> count
		public long Seen;			// last request time
		public long VipEnd;			// membership bought with cash: UTC ms it ends
		public int VipMax;			// its days (7 or 30)

		public int Count(int key) => Counters.TryGetValue(key, out var v) ? v : 0;
		public void Add(int key, int n) => Counters[key] = Count(key) + n;
		public int Item(int id) => Items.TryGetValue(id, out var v) ? v : 0;
		public Gear GearAt(long index) => Gear.FirstOrDefault(g => g.Index == index);
		public Gear GearOf(int kind, int id) => Gear.FirstOrDefault(g => g.Kind == kind && g.Id == id);
		public int NextExp => Level * 100;
	}

	/// <summary>The game's data files: Data/ItemData/{Rod,Line,Lure,Item}.json and Data/FishData/Fish.json,
	/// the grades of Data/{Rod,Line}Name/EN.json (rows keyed by id, each a positional array as the game reads it).</summary>
	public class Catalog
	{
		public class Row { public int Id, Rank, MaxLevel, Coins, Bucks; public float Dur, RepairMax; public int UpgradeBase, Map1, Map2, Grade; public float PriceRatio; }
		public Dictionary<int, Row> Rod = new Dictionary<int, Row>(), Line = new Dictionary<int, Row>(), Lure = new Dictionary<int, Row>(), Item = new Dictionary<int, Row>(), Fish = new Dictionary<int, Row>();
		public int DefaultPort = 8080;

		public Catalog(string dir)
		{
			foreach (var (id, a) in Read(dir, "ItemData/Rod.json"))
				Rod[id] = new Row { Id = id, Rank = (int)a[1], MaxLevel = (int)a[2], Coins = (int)a[4], Bucks = (int)a[5], Dur = (float)a[6], RepairMax = (float)a[10], UpgradeBase = (int)a[11] };
			foreach (var (id, a) in Read(dir, "ItemData/Line.json"))
				Line[id] = new Row { Id = id, Rank = (int)a[1], MaxLevel = (int)a[2], Coins = (int)a[4], Bucks = (int)a[5], Dur = (float)a[6], RepairMax = (float)a[14], UpgradeBase = (int)a[15] };
			foreach (var (file, t) in new[] { ("RodName/EN.json", Rod), ("LineName/EN.json", Line) })	// the grade: the name table's second column
				foreach (var (id, a) in Read(dir, file)) if (t.TryGetValue(id, out var row)) row.Grade = (int)a[1];
			foreach (var (id, a) in Read(dir, "ItemData/Lure.json"))
				Lure[id] = new Row { Id = id, Rank = (int)a[1], Coins = (int)a[3], Bucks = (int)a[4] };
			foreach (var (id, a) in Read(dir, "ItemData/Item.json"))
				Item[id] = new Row { Id = id, Coins = (int)a[2], Bucks = (int)a[3] };
			foreach (var (id, a) in Read(dir, "FishData/Fish.json"))
				Fish[id] = new Row { Id = id, Grade = (int)a[1], PriceRatio = (float)a[6], Map1 = (int)a[11], Map2 = (int)a[12] };
			string setting = Path.Combine(dir, "Settings/Server.txt");
			if (File.Exists(setting) && Uri.TryCreate(File.ReadAllText(setting).Trim(), UriKind.Absolute, out var u)) DefaultPort = u.Port;
		}

		static IEnumerable<(int, JArray)> Read(string dir, string file)
		{
			string p = Path.Combine(dir, file);
			if (!File.Exists(p)) yield break;
			foreach (var kv in JObject.Parse(File.ReadAllText(p)))
				yield return (int.Parse(kv.Key), (JArray)kv.Value);
		}

		public Row Gear(int kind, int id)
		{
			var t = kind == 0 ? Rod : kind == 1 ? Line : kind == 2 ? Lure : null;
			return t != null && t.TryGetValue(id, out var r) ? r : null;
		}

		/// <summary>The fish of one map (map ids as the data gives them: 101, 102...).</summary>
		public List<int> MapFish(int map) => Fish.Values.Where(f => f.Id < 800 && (f.Map1 == map || f.Map2 == map)).Select(f => f.Id).OrderBy(i => i).ToList();
	}
}
