// The server stand-in: the catch, gear, shops, gacha and energy (2060, 5015-5024, 6005-6017, 6023, 6024).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>A cast spends the map's energy (spendEnergy); refused (ret 2) when short.</summary>
		[P(2062)]
		object GameStart(Req r)
		{
			if (!SpendEnergy(r.A, Math.Max(0, r.I("spendEnergy")))) return 2;
			return Ok(new { energy = r.A.Energy, energyTime = r.A.EnergyTime });
		}

		/// <summary>A catch (fish, or item 900 a can / 901 a pearl): coins, bucks and exp gained, the fish
		/// recorded for the album, the map's spot album, the daily album, the events and the tournament,
		/// the gear's wear and the items used or found. The reply is the player's totals (Result_6023).</summary>
		[P(2060)]
		object FishCatch(Req r)
		{
			var a = r.A;
			int fish = r.I("fishid"), grade = r.I("fishgrade"), map = r.I("mapIndex");
			a.Coins += Math.Max(0, r.I("getSC")) + (fish == 900 ? 25 : 0);	// a can cleaned from the sea: the result's 25 coins
			a.Bucks += Math.Max(0, r.I("getBucks"));
			AddExp(a, r.I("gExp"));
			UseQuickItems(r);
			foreach (int id in new[] { 408, 409, 410 })
				a.Items[id] = Math.Max(0, a.Item(id) - r.I("item" + id) + r.I("getitem" + id));
			foreach (var (idx, dur) in new[] { ("rodIndex", "rodDur"), ("lineIndex", "lineDur") })
			{
				var g = a.GearAt(r.L(idx));
				if (g != null && r.J[dur] != null) g.Dur = Math.Max(0, r.I(dur));
			}
			a.Gauge = Math.Max(0, Math.Min(100, r.I("feverGetPoint")));
			if (fish > 0 && fish < 900)
			{
				a.Caught[fish] = (a.Caught.TryGetValue(fish, out var c) ? c : 0) + 1;
				a.WeekCaught[Weeks] = (a.WeekCaught.TryGetValue(Weeks, out var wc) ? wc : 0) + 1;
				float we = float.TryParse(r.S("fishwe"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var w) ? w : 0;
				if (fish < 800 && a.Best.TryGetValue(fish, out var best) && best < we) a.Token += 10;	// a record beaten: the record popup's rings (RF2UI_Control.GetNewRecordRing)
				if (!a.Best.ContainsKey(fish) || a.Best[fish] < we) a.Best[fish] = we;
				if (!a.SpotFish.ContainsKey(map)) a.SpotFish[map] = new HashSet<int>();
				a.SpotFish[map].Add(fish);
				for (int i = 0; i < 3; i++) if (a.DailyFish[i] == fish) a.Add(6100 + i, 1);
				a.Tank.Add(new Fish { Index = St.NextItem++, Id = fish, Grade = grade, We = r.S("fishwe"), Price = (int)r.L("fishprice") });
				if (a.Tank.Count > 50) a.Tank.RemoveAt(0);
				a.Add(Daily(1), 1);
				EventCatch(a, fish);
				if (r.I("tournamentFlag") == 1 && map == 101 && fish == TournamentFish) a.Tournament[map] = (a.Tournament.TryGetValue(map, out var s) ? s : 0) + 1;
			}
			return Ok(UserTotals(a));
		}

		/// <summary>The fight's quick items (the battle log's powerUPFlag: the power item 417; comboCount: the hook
		/// item 418, once per use): each use takes one held, or its bucks price when none is held.</summary>
		void UseQuickItems(Req r)
		{
			foreach (var (id, n) in new[] { (417, r.I("powerUPFlag")), (418, r.I("comboCount")) })
				for (int i = 0; i < n; i++)
					if (r.A.Item(id) > 0) r.A.Items[id]--;
					else Pay(r.A, 0, Data.Item.TryGetValue(id, out var row) ? row.Bucks : 0);
		}

		/// <summary>A count kept per day (daily missions and the like).</summary>
		static int Daily(int k) => Today % 100000 * 1000 + k;

		/// <summary>Equips a rod, line, lure or reel (kind 0-3) by its server index.</summary>
		[P(5001)]
		object EquipChange(Req r)
		{
			int kind = r.I("kind");
			var g = r.A.GearAt(r.L("index"));
			if (g == null || g.Kind != kind) return 0;
			r.A.Equip[kind] = g.Index;
			return 1;
		}

		/// <summary>The pieces to repair: a rod (kind 0) or line (1) by id, or every equipped one (99).</summary>
		List<Gear> GearToRepair(Req r)
		{
			int kind = r.I("kind");
			var list = kind == 99 ? r.A.Equip.Take(2).Select(r.A.GearAt).ToList() : new List<Gear> { r.A.GearOf(kind, r.I("id")) };
			return list.Where(g => g != null).ToList();
		}

		/// <summary>Repairs to full durability for coins, as the game prices it: the repair price times
		/// the share of durability lost (rounded up). Mode 2 (the tutorial) is free; ret 3 short of coins.</summary>
		[P(5002)]
		object EquipRepair(Req r)
		{
			var list = GearToRepair(r);
			if (list.Count == 0) return 0;
			int price = 0;
			foreach (var g in list)
			{
				var row = Data.Gear(g.Kind, g.Id);
				if (row != null && row.Dur > 0) price += (int)MathF.Ceiling(row.RepairMax * (MathF.Ceiling(row.Dur - g.Dur) / row.Dur));
			}
			if (r.I("mode") == 2) price = 0;
			if (!Pay(r.A, price, 0)) return 3;
			foreach (var g in list) g.Dur = Data.Gear(g.Kind, g.Id)?.Dur ?? g.Dur;
			return Ok(new { SC = r.A.Coins });
		}

		/// <summary>Upgrades a rod (kind 0) or line (1) one level, as the game does: the spare pieces of the
		/// level (2, 4, 6...) and the upgrade price times them in coins, for the rings the screen shows
		/// ((level + 1) * (10 + 5 * grade)). Mode 2 (the tutorial) is free; ret 3 short of coins, 4 at the top level.</summary>
		[P(5003)]
		object EquipUpgrade(Req r)
		{
			int kind = r.I("kind");
			var g = r.A.GearOf(kind, r.I("id"));
			var row = g == null || kind > 1 ? null : Data.Gear(kind, g.Id);
			if (row == null) return 0;
			if (g.Level >= row.MaxLevel - 1) return 4;
			int pieces = (g.Level + 1) * 2, price = r.I("mode") == 2 ? 0 : row.UpgradeBase * pieces;
			if (!Pay(r.A, price, 0)) return 3;
			g.Count = Math.Max(0, g.Count - pieces);
			r.A.Token += (g.Level + 1) * (10 + 5 * row.Grade);
			g.Level++;
			return Ok(new { SC = r.A.Coins, token = r.A.Token });
		}

		static readonly int[] CoinPacks = { 10000, 20000, 50000, 70000, 100000 }, CoinPackBucks = { 10, 20, 45, 60, 80 };
		const int ReelBucks = 20, EnergyPackBucks = 10;

		/// <summary>Buys with bucks or coins by the product code: kind 0 coins (1000600+n), 1 energy
		/// (1000610+n), 2 consumables (1000700+n: items 408-410, 1003000+n: 417-418), 3 gear (the id in
		/// coins, 1000000+id in bucks, 1000400+n a reel, 1000500+n a tackle box). ret 2 short of bucks,
		/// 3 short of coins.</summary>
		[P(5004)]
		object BuyItem(Req r)
		{
			var a = r.A;
			int kind = r.I("kind"), code = r.I("id"), count = Math.Max(1, r.I("count"));
			int getId = 0, getCount = 0;
			long getIndex = 0;
			int Short(int coins, int bucks) => a.Bucks < bucks ? 2 : a.Coins < coins ? 3 : 0;
			if (kind == 0 || kind == 1)
			{
				int n = Math.Clamp(code - (kind == 0 ? 1000600 : 1000610), 0, CoinPacks.Length - 1);
				int bucks = (kind == 0 ? CoinPackBucks[n] : EnergyPackBucks) * count;
				if (Short(0, bucks) != 0) return 2;
				a.Bucks -= bucks;
				if (kind == 0) a.Coins += CoinPacks[n] * count; else AddEnergy(a, MaxEnergy * count);
			}
			else if (kind == 2)
			{
				getId = code >= 1003000 ? 417 + code - 1003000 : 408 + code - 1000700;
				if (!Data.Item.TryGetValue(getId, out var row)) return 0;
				int e = Short(row.Coins * count, row.Bucks * count);
				if (e != 0) return e;
				Pay(a, row.Coins * count, row.Bucks * count);
				a.Items[getId] = a.Item(getId) + count;
				getCount = count;
			}
			else if (kind == 3 && code >= 1000400 && code < 1000500)
			{
				if (Short(0, ReelBucks) != 0) return 2;
				a.Bucks -= ReelBucks;
				var g = AddGear(a, 3, 800 + code - 1000400);
				(getId, getIndex, getCount) = (g.Id, g.Index, 1);
			}
			else if (kind == 3 && code >= 1000500 && code < 1000600)
			{
				var p = Packages().ElementAtOrDefault(code - 1000500);
				if (p.id == 0) return 0;
				if (Short(0, p.bucks) != 0) return 2;
				a.Bucks -= p.bucks;
				var rod = AddGear(a, 0, p.rod);
				AddGear(a, 1, p.line);
				AddGear(a, 2, p.lure, 20);
				(getId, getIndex, getCount) = (rod.Id, rod.Index, 1);
			}
			else if (kind == 3)
			{
				bool inBucks = code >= 1000000;
				int id = inBucks ? code - 1000000 : code, k = id / 100 - 1;
				var row = Data.Gear(k, id);
				if (row == null) return 0;
				int coins = inBucks ? 0 : row.Coins * count, bucks = inBucks ? row.Bucks * count : 0;
				int e = Short(coins, bucks);
				if (e != 0) return e;
				Pay(a, coins, bucks);
				getCount = k == 2 ? 50 * count : 1;	// lures come by 50, as the shop shows
				var g = AddGear(a, k, id, getCount);
				(getId, getIndex) = (g.Id, g.Index);
			}
			else return 0;
			return Ok(new { SC = a.Coins, bucks = a.Bucks, energy = a.Energy, energyTime = a.EnergyTime, getID = getId, getIndex, getCount });
		}

		/// <summary>Sells gear (type 0 rod, 1 line, 2 lures by the count) for half its coin price (lures: per 50).</summary>
		[P(5020)]
		object SellGear(Req r)
		{
			int type = r.I("type"), id = r.I("rID"), n = Math.Max(1, r.I("scount"));
			var g = r.A.GearOf(type, id);
			var row = Data.Gear(type, id);
			if (g == null || row == null) return 2;
			if (type == 2)
			{
				if (g.Count < n) return 2;
				g.Count -= n;
				r.A.Coins += row.Coins / 2 * n / 50;
			}
			else
			{
				if (r.A.Equip[type] == g.Index) return 2;	// the equipped piece is not sold
				r.A.Gear.Remove(g);						// the rod or line goes with its pieces, as the game drops it
				r.A.Coins += row.Coins / 2 * (g.Level + 1);
			}
			return Ok(new { rCount = g.Count, SC = r.A.Coins });
		}

		/// <summary>Sells the caught fish (the client gives its price).</summary>
		[P(6005)]
		object SellFish(Req r)
		{
			r.A.Coins += Math.Max(0, r.I("getSC"));
			int id = r.I("fishid");
			var f = r.A.Tank.LastOrDefault(x => x.Id == id);
			if (f != null) r.A.Tank.Remove(f);
			r.A.Add(Daily(6), 1);
			return Ok(new { SC = r.A.Coins });
		}

		/// <summary>A fish size ranking: the player and friends (GetData), and every player (RivalData).</summary>
		[P(6006)]
		object FishRank(Req r)
		{
			int id = r.I("fishid");
			IEnumerable<object> Rows(IEnumerable<Account> users) => users.Where(o => o != null && o.Best.ContainsKey(id)).OrderByDescending(o => o.Best[id]).Take(50)
				.Select(o => new { userid = o.Index.ToString(), firstname = o.NickName, fishrecord = o.Best[id].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), so_userid = o.Key, soType = o.SocialType, profileURL = o.ProfileURL });
			return new { ret = 1, GetData = Rows(r.A.Friends.Select(Other).Append(r.A)), RivalData = Rows(St.Accounts) };
		}

		/// <summary>Records a fish weight (kept if it is the best).</summary>
		[P(6007)]
		object FishRecord(Req r)
		{
			int id = r.I("fishid");
			float.TryParse(r.S("fishwe"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var we);
			if (!r.A.Best.ContainsKey(id) || r.A.Best[id] < we) r.A.Best[id] = we;
			return Ok(new { fishid = id.ToString(), fishwe = r.A.Best[id].ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) });
		}

		[P(6008)]
		object AutoReelCount(Req r) => Ok(new { item408 = r.A.Item(408) });

		/// <summary>A lure lost with the fish (its battle log's quick items used) or used up by the catch: one fewer;
		/// the count left comes back.</summary>
		[P(2061, 6009)]
		object LureLost(Req r)
		{
			UseQuickItems(r);
			var g = r.A.GearAt(r.L("lureIndex"));
			if (g == null || g.Kind != 2) return 0;
			if (g.Count > 0) g.Count--;
			return Ok(new { count = g.Count, rCount = g.Count });
		}

		/// <summary>The consumables held (408 onwards).</summary>
		[P(6013)]
		object ItemAmounts(Req r) => new { ret = 1, itemIndex = 408, itemAmounts = Enumerable.Range(408, 13).Select(r.A.Item) };

		/// <summary>Membership (bought with cash only, 8001).</summary>
		[P(6014)]
		object Membership(Req r) => new { ret = 1, isMember = r.A.VipEnd > Now ? 1 : 0, memberEndTime = r.A.VipEnd, memberFreeEndTime = 0L };

		/// <summary>The player's totals, energy and ranks (Result_6023).</summary>
		object UserTotals(Account a) => new
		{
			myLv = a.Level, uExp = a.Exp, nExp = a.NextExp, tExp = a.TotalExp, SC = a.Coins, bucks = a.Bucks, myRing = a.Token, album = a.Caught.Count,
			item408 = a.Item(408), item409 = a.Item(409), item410 = a.Item(410), myEnergy = a.Energy, myEnergyTime = a.EnergyTime,
			worldRank = Rank(o => o.TotalExp).First(x => x.a == a).rank, rivalRank = Rank(o => o.RivalPoint).First(x => x.a == a).rank,
			rivalPoint = a.RivalPoint, curRivalPoint = a.RivalPoint
		};

		[P(6023)]
		object UserSync(Req r) => Ok(UserTotals(r.A));

		/// <summary>Energy, its next point's time and the server clock.</summary>
		[P(2003)]
		object EnergySync(Req r) => Ok(new { energy = r.A.Energy, energyTime = r.A.EnergyTime, serverTime = Now });

		// ---- Store lists ----

		static readonly (int id, int tab, string name, int pay, int get)[] Products =
		{
			(1, 1, "Bucks 50", 1, 50), (2, 1, "Bucks 110", 2, 110), (3, 1, "Bucks 300", 5, 300), (4, 1, "Bucks 650", 10, 650), (5, 1, "Bucks 1400", 20, 1400),
			(6, 10, "Membership 30", 20, 30), (7, 10, "Membership 7", 5, 7),
			(8, 2, "Coins 10000", 10, 10000), (9, 2, "Coins 20000", 20, 20000), (10, 2, "Coins 50000", 45, 50000), (11, 2, "Coins 70000", 60, 70000), (12, 2, "Coins 100000", 80, 100000),
			(13, 3, "Energy 50", 10, 50),
		};
		const int EnergyBuyMax = 5;

		/// <summary>The bucks store: bucks (tab 1) and memberships (tab 10) for cash, coins (tab 2) and energy (tab 3) for bucks.
		/// paySortID -1 cash, 1 bucks; getSortID 0 coins, 1 bucks, 7 energy.</summary>
		[P(6015)]
		object StoreList(Req r) => Ok(new
		{
			bucksStoreList = Products.Select((p, i) => new
			{
				productID = p.id, tabID = p.tab, productName = p.name, orderNum = i, subFrameSize = 0, iconID = p.id, paySortID = p.tab == 1 || p.tab == 10 ? -1 : 1,
				payAmount = p.pay, eventPayAmount = p.pay, getSortID = p.tab == 2 ? 0 : p.tab == 3 ? 7 : 1, getAmount = p.get, bonusAmount = 0, eventAmount = 0, hit = 0, bonusPercent = 0, eventPercent = 0
			}),
			storeVer = 1, eventFlag = 0, energyBuyCount = r.A.Count(Daily(50)), energyBuyCountMax = EnergyBuyMax
		});

		/// <summary>Buys coins or energy with bucks: ret 2 when short, -1 for a product not in the list.</summary>
		[P(6017)]
		object BuyWithBucks(Req r)
		{
			var a = r.A;
			var p = Products.FirstOrDefault(x => x.id == r.I("productID"));
			if (p.tab != 2 && p.tab != 3) return -1;
			if (p.tab == 3 && a.Count(Daily(50)) >= EnergyBuyMax) return 2;
			if (!Pay(a, 0, p.pay)) return 2;
			if (p.tab == 2) a.Coins += p.get;
			else { AddEnergy(a, p.get); a.Add(Daily(50), 1); }
			return Ok(new { energyBuyCount = a.Count(Daily(50)), myBucks = a.Bucks, myCoin = a.Coins, myEnergy = a.Energy });
		}

		/// <summary>Gear packages for bucks.</summary>
		List<(int id, int rod, int line, int lure, int bucks)> Packages()
		{
			var rods = Data.Rod.Keys.OrderBy(i => i).ToList();
			var lines = Data.Line.Keys.OrderBy(i => i).ToList();
			var lures = Data.Lure.Keys.OrderBy(i => i).ToList();
			var list = new List<(int, int, int, int, int)>();
			for (int i = 1; i <= 3 && i < rods.Count && i < lines.Count && i < lures.Count; i++)
				list.Add((i, rods[i], lines[i], lures[i], 20 * i));
			return list;
		}

		[P(6016)]
		object PackageList(Req r) => Ok(new
		{
			packageStoreList = Packages().Select(p => new { packageID = p.id, packageName = "Package " + p.id, rodID = p.rod, lineID = p.line, lureID = p.lure, lureCount = 20, bucks = p.bucks, eventBucks = p.bucks, sale = 0 }),
			storeVer = 1, eventFlag = 0
		});

		/// <summary>Buys a gear package with bucks (ret 2 when short).</summary>
		[P(6018)]
		object BuyPackage(Req r)
		{
			var p = Packages().FirstOrDefault(x => x.id == r.I("packageID"));
			if (p.id == 0) return 0;
			if (!Pay(r.A, 0, p.bucks)) return 2;
			var rod = AddGear(r.A, 0, p.rod);
			var line = AddGear(r.A, 1, p.line);
			var lure = AddGear(r.A, 2, p.lure, 20);
			return Ok(new
			{
				myBucks = r.A.Bucks, myCoin = r.A.Coins, rod_id = p.rod, rod_index = rod.Index, line_id = p.line, line_index = line.Index,
				lure_id = p.lure, lure_index = lure.Index, lure_count = lure.Count, plus_rod_coin = 0, plus_line_coin = 0
			});
		}

		/// <summary>The day's gear shop: three rods and three lines for tokens, each bought at most
		/// a few times a day.</summary>
		List<(int id, int price)> GearShop()
		{
			var rods = Data.Rod.Values.Where(x => x.Bucks > 0).OrderBy(x => x.Id).ToList();
			var lines = Data.Line.Values.Where(x => x.Bucks > 0).OrderBy(x => x.Id).ToList();
			var list = new List<(int, int)>();
			foreach (var t in new[] { rods, lines })
				for (int i = 0; i < 3 && i < t.Count; i++)
				{
					var row = t[(Today + i * 3) % t.Count];
					if (!list.Any(x => x.Item1 == row.Id)) list.Add((row.Id, Math.Max(5, row.Bucks)));
				}
			return list;
		}
		const int GearBuyMax = 3;

		[P(5023)]
		object GearShopList(Req r) => Ok(new
		{
			s_equip_buy_max = GearBuyMax, resetTime = NextDay,
			equip_list = GearShop().Select((g, i) => new { eIndex = g.id, price = g.price, buy_count = r.A.Count(Daily(60 + i)) })
		});

		/// <summary>Buys gear of the day's shop (bType = its place, from 1) with tokens: ret 2 short,
		/// 3 the day's limit reached.</summary>
		[P(5024)]
		object GearShopBuy(Req r)
		{
			int i = r.I("bType") - 1;
			var shop = GearShop();
			if (i < 0 || i >= shop.Count) return 0;
			var (id, price) = shop[i];
			if (r.A.Count(Daily(60 + i)) >= GearBuyMax) return 3;
			if (r.A.Token < price) return 2;
			r.A.Token -= price;
			r.A.Add(Daily(60 + i), 1);
			var g = AddGear(r.A, id / 100 - 1, id);
			return Ok(new { myCoin = r.A.Token, myBuyCount = r.A.Count(Daily(60 + i)), equipPrice = price, equipIndex = g.Index, equipCount = g.Count, equipLv = g.Level });
		}

		/// <summary>The maps opened apart from the main quest, the energy a cast costs by spend code
		/// (1 odd map, 2 even map; the tournament, rival and time attack pay on entry), and the battle's guard
		/// rows from the lowest fish id: seconds before a guard (plus up to the random part), % of 2 and 3 combos.</summary>
		[P(5017)]
		object MapList(Req r) => Ok(new { mapOpen = Enumerable.Range(0, 16).Select(i => r.A.Count(7000 + i) > 0 ? 1 : 0), spendEnergy = new[] { 0, CastEnergy, CastEnergy, 0, 0 },
			crazyRatio = new[] { new { fGrade = 0, crazyTime = 6, crazyRandomTime = 4, crazy2Ratio = 20, crazy3Ratio = 5 }, new { fGrade = 501, crazyTime = 4, crazyRandomTime = 3, crazy2Ratio = 30, crazy3Ratio = 15 } } });

		const int CastEnergy = 1;

		[P(5021)]
		object Ratio(Req r) => Ok(new { ratio = 100 });

		// ---- Gacha ----

		const int NormalPrice = 10, SpecialPrice = 30, NormalRing = 10, SpecialRing = 30, PresentPrice = 100;
		const long NormalFree = 4 * 3600 * 1000L, SpecialFree = 24 * 3600 * 1000L;

		[P(5016)]
		object GachaInfo(Req r) => Ok(new
		{
			token = r.A.Token, no_bucks = NormalPrice, ad_bucks = SpecialPrice, no_token = NormalRing, ad_token = SpecialRing,
			a_type1 = 3, a_type2 = 5, n_type1 = 1, n_type2 = 3, list_on = 1
		});

		/// <summary>A gacha pull (shopindex = the kind): normal (10 pulls for 1004001) and special (5 pulls
		/// for 1004103) in bucks, as the client checks and asks, friend points, or tokens; free once per period. ret 2 when short.</summary>
		[P(5015, 5022)]
		object Gacha(Req r)
		{
			var a = r.A;
			int shop = r.I("shopindex");
			bool free = r.I("free") == 1;
			bool special = shop == 1004102 || shop == 1004103 || shop == 1004105;
			int pulls = shop == 1004001 ? 10 : shop == 1004103 ? 5 : 1;
			if (free)
			{
				int key = special ? 81 : 80;
				if (Now < a.Count(key) * 1000L) return 2;
				a.Counters[key] = (int)((Now + (special ? SpecialFree : NormalFree)) / 1000);
			}
			else
			{
				bool paid = shop switch
				{
					1004100 or 1004001 => Pay(a, 0, NormalPrice * pulls),
					1004102 or 1004103 => Pay(a, 0, SpecialPrice * pulls),
					1004004 => a.FPoint >= PresentPrice && (a.FPoint -= PresentPrice) >= 0,
					1004104 => a.Token >= NormalRing && (a.Token -= NormalRing) >= 0,
					1004105 => a.Token >= SpecialRing && (a.Token -= SpecialRing) >= 0,
					_ => false
				};
				if (!paid) return 2;
				a.Add(90, 10 * pulls);		// bonus points toward the bonus pull
			}
			a.Add(Daily(5), pulls);
			var items = Enumerable.Range(0, pulls).Select(_ => Draw(a, special)).ToList();
			return new { ret = 1, data = GachaData(a, items) };
		}

		/// <summary>The bonus pull once 100 bonus points are gathered.</summary>
		[P(5019)]
		object BonusGacha(Req r)
		{
			if (r.A.Count(90) < 100) return 2;
			r.A.Add(90, -100);
			return new { ret = 1, data = GachaData(r.A, new List<object> { Draw(r.A, true) }) };
		}

		object GachaData(Account a, List<object> items) => new
		{
			SC = a.Coins, bucks = a.Bucks, pPoint = a.FPoint, gaPoint = a.Count(90), token = a.Token,
			t1000_time = a.Count(80) * 1000L, t1001_time = a.Count(81) * 1000L, items
		};

		/// <summary>One prize: a rod or a line of the grades its odds list shows (5016: special 3 to 5, normal 1 to 3).</summary>
		object Draw(Account a, bool special)
		{
			var t = rnd.Next(2) == 0 ? Data.Rod : Data.Line;
			var keys = t.Values.Where(x => x.Grade >= (special ? 3 : 1) && x.Grade <= (special ? 5 : 3)).Select(x => x.Id).OrderBy(k => k).ToList();
			int id = keys.Count == 0 ? 0 : keys[rnd.Next(keys.Count)];
			var g = Grant(a, id, 1);
			return new { gacha_get_id = id, gacha_get_value = 1, gacha_get_name = "", gacha_get_index = g?.Index ?? 0 };
		}
	}
}
