// The server stand-in: the rival league and friend battles (7401-7414), time attack (9010-9014),
// the tournament (7100-7105), the championship rankings (7301-7304) and the league state (4009). Rankings are the accounts
// it holds; an opponent's side of a battle is that player's last recorded run.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int BattleEnergy = 5, RetryBucks = 50, RivalPending = 320, LastCount = 321, LastTime = 322, TaMax = 5, TaReset = 5;

		/// <summary>Fish of the player's newest maps, as "id,grade,id,grade...".</summary>
		string FishList(Account a, int n)
		{
			int map = 101 + Math.Max(0, MapOpenQuest.Count(t => t > 0 && a.QuestDone.Contains(t)));
			var fish = Data.MapFish(map);
			if (fish.Count == 0) fish = Data.MapFish(101);
			if (fish.Count == 0) fish = Data.Fish.Keys.Where(i => i < 800).ToList();
			return string.Join(",", Enumerable.Range(0, n).Select(_ => fish[rnd.Next(fish.Count)]).Select(f => f + "," + (Data.Fish.TryGetValue(f, out var row) ? row.Grade : 0)));
		}

		object BattleUser(Account u) => new
		{
			bExistLog = u.Count(LastCount) > 0, ranking = 0, uIndex = u.Index, nickName = u.NickName, country = u.Country, userLv = u.Level, userid = (long)u.Index,
			so_userid = u.Key, soType = u.SocialType, score = u.RivalPoint, bestRound = u.TaRound, bestTime = u.TaTime, fCount = u.Count(LastCount), bTime = u.Count(LastTime), profileURL = u.ProfileURL
		};

		// ---- Rival battles (7405-7409) and friend battles (7412, 7413, 7402, 7414) ----

		/// <summary>A battle against a player (bUserIndex): energy is spent and the fish to catch come back
		/// with the opponent's last run. ret 2 no opponent (none given, unknown or the player), 4 short of energy.</summary>
		[P(7405, 7412)]
		object BattleStart(Req r)
		{
			var a = r.A;
			var b = Other(r.I("bUserIndex"));
			if (b == null || b == a) return 2;
			if (!SpendEnergy(a, BattleEnergy)) return 4;
			var ch = r.Comm == 7412 ? Challenge(b, a) : null;
			var battle = new Battle { Index = St.NextItem++, Other = b.Index, Friend = r.Comm == 7412, Answers = ch?.Index ?? 0 };
			a.Battles.Add(battle);
			if (a.Battles.Count > 20) a.Battles.RemoveAt(0);
			var other = ch ?? b.Battles.LastOrDefault(x => x.Log.Count > 0 || x.Count > 0);
			return Ok(new
			{
				battleIndex = battle.Index, other_battle = b.Count(LastCount) > 0 ? 1 : 0, fishList = FishList(a, 10), useEnergy = BattleEnergy, myEnergy = a.Energy,
				my_user_info = BattleUser(a), b_user_info = BattleUser(b), b_user_battle_log = other?.Log ?? new List<JObject>()
			});
		}

		/// <summary>One fish of the battle, for the log the opponent will see, and the fight's quick items.</summary>
		[P(7406, 7413)]
		object BattleLog(Req r)
		{
			var battle = r.A.Battles.FirstOrDefault(x => x.Index == r.L("battleIndex"));
			if (battle == null) return 0;
			UseQuickItems(r);
			battle.Log.Add(new JObject { ["round"] = battle.Log.Count, ["f_id"] = r.I("fishid"), ["bTime"] = r.I("battleTime"), ["battleSuccess"] = r.I("fishid") > 0 ? 1 : 0 });
			return 1;
		}

		/// <summary>Starts the battle again for bucks.</summary>
		[P(7407)]
		object BattleRetry(Req r)
		{
			var battle = r.A.Battles.FirstOrDefault(x => x.Index == r.L("battleIndex"));
			if (battle == null || !Pay(r.A, 0, RetryBucks)) return 2;
			battle.Log.Clear();
			return Ok(new { bucks = r.A.Bucks });
		}

		/// <summary>The battle's end: more fish (or as many in less time) than the opponent's last run
		/// wins (result 1; 0 lost, 2 draw): rival points (none in a friend battle), tokens to collect and exp.</summary>
		[P(7408, 7402)]
		object BattleEnd(Req r)
		{
			var a = r.A;
			var battle = a.Battles.FirstOrDefault(x => x.Index == r.L("battleIndex"));
			if (battle == null) return 0;
			if (battle.Result != null) return new { ret = 1, data = battle.Result };
			var b = Other(battle.Other);
			int count = r.I("fishCount"), time = r.I("battleTime");
			var ch = battle.Answers == 0 ? null : b?.Battles.FirstOrDefault(x => x.Index == battle.Answers);	// a friend's battle answered
			int oc = ch?.Count ?? b?.Count(LastCount) ?? 0, ot = ch?.Time ?? b?.Count(LastTime) ?? 0;
			int result = count > oc || (count == oc && count > 0 && (ot == 0 || time < ot)) ? 1 : count == oc && time == ot ? 2 : 0;
			int point = r.Comm == 7402 ? 0 : result == 1 ? 10 : result == 2 ? 5 : 1, token = result == 1 ? 3 : result == 2 ? 1 : 0, exp = 10 + 5 * count;
			battle.Count = count;
			battle.Time = time;
			a.Counters[LastCount] = count;
			a.Counters[LastTime] = time;
			a.RivalPoint += point;
			a.Add(RivalPending, token);
			a.RivalRound++;
			if (result == 1) a.RivalWin++; else if (result == 0) a.RivalLose++; else a.RivalDraw++;
			AddExp(a, exp);
			a.Add(Daily(4), 1);
			battle.Result = JObject.FromObject(new
			{
				viewResult = 1, result, getPoint = point, myRivalPoint = a.RivalPoint, myToken = a.Token, myGetToken = token, myCount = count, myTime = time,
				otherGetPoint = 0, otherRivalPoint = b?.RivalPoint ?? 0, otherCount = oc, otherTime = ot, otherGetToken = 0, battle_round = a.RivalRound,
				myLv = a.Level, plusExp = exp, uExp = a.Exp, nExp = a.NextExp, tExp = a.TotalExp, myEnergy = a.Energy, myEnergyTime = a.EnergyTime,
				my_battle_log = battle.Log, other_battle_log = ch?.Log ?? b?.Battles.LastOrDefault(x => x.Log.Count > 0)?.Log ?? new List<JObject>()
			});
			return new { ret = 1, data = battle.Result };
		}

		/// <summary>A finished battle's result again (mine, or another's battle against me, seen from my side: an answer
		/// to my friend battle is unseen (viewResult 0) until viewed with type 1).</summary>
		[P(7409, 7414)]
		object BattleView(Req r)
		{
			long idx = r.L("battleIndex");
			var other = Other(r.I("bUserIndex"));
			var battle = idx != 0 ? r.A.Battles.FirstOrDefault(x => x.Index == idx) ?? other?.Battles.FirstOrDefault(x => x.Index == idx)
				: r.A.Battles.LastOrDefault(x => x.Other == other?.Index && x.Result != null) ?? other?.Battles.LastOrDefault(x => x.Other == r.A.Index && x.Result != null);
			if (battle?.Result == null) return 2;
			if (r.A.Battles.Contains(battle)) return new { ret = 1, data = battle.Result };
			var d = (JObject)battle.Result.DeepClone();
			d["result"] = (int)d["result"] == 2 ? 2 : 1 - (int)d["result"];
			foreach (var k in new[] { "Count", "Time", "GetToken", "_battle_log" }) (d["my" + k], d["other" + k]) = (d["other" + k], d["my" + k]);
			(d["getPoint"], d["otherGetPoint"]) = (d["otherGetPoint"], d["getPoint"]);
			d["myToken"] = r.A.Token;
			var mine = r.A.Battles.FirstOrDefault(x => battle.Answers != 0 && x.Index == battle.Answers);
			d["viewResult"] = mine == null || mine.Seen ? 1 : 0;
			if (mine != null && r.I("type") == 1) mine.Seen = true;
			return new { ret = 1, data = d };
		}

		/// <summary>a's last finished friend battle against b that b has not answered yet.</summary>
		static Battle Challenge(Account a, Account b) => a.Battles.LastOrDefault(x => x.Friend && x.Answers == 0 && x.Other == b.Index && x.Result != null
			&& !b.Battles.Any(y => y.Answers == x.Index && y.Result != null));

		/// <summary>The friend battle rows' states: my battle waiting for b's answer, b's waiting for mine, and the last
		/// answered pair (its answer), unless a newer battle waits.</summary>
		static (long mine, long other, long with) FriendBattles(Account a, Account b)
		{
			long mine = Challenge(a, b)?.Index ?? 0, other = Challenge(b, a)?.Index ?? 0;
			long with = a.Battles.Where(x => x.Other == b.Index).Concat(b.Battles.Where(x => x.Other == a.Index)).Where(x => x.Answers != 0 && x.Result != null).Select(x => x.Index).DefaultIfEmpty().Max();
			return (mine, other, with > Math.Max(mine, other) ? with : 0);
		}

		// ---- The league (7401, 7403, 7404, 7410, 7411) ----

		static readonly int[] GroupIdx = { 10, 30, 50 };
		const int GroupUsers = 20;

		[P(7404, NoAccount = true)]
		object RivalRewards(Req r)
		{
			var d = new JObject { ["max_user"] = GroupUsers, ["groupIDX"] = new JArray(GroupIdx) };
			for (int g = 0; g < GroupIdx.Length; g++)
				d["" + g] = JArray.FromObject(new[] { new { stRank = 1, endRank = 1, rewardID = 901, rewardCount = 10 * (g + 1) }, new { stRank = 2, endRank = 5, rewardID = 901, rewardCount = 5 * (g + 1) }, new { stRank = 6, endRank = GroupUsers - 1, rewardID = 1002, rewardCount = 5 } });
			return new { ret = 1, data = d };
		}

		object RivalRow(Account me, Account u, int rank, int score)
		{
			var mine = me.Battles.LastOrDefault(x => x.Other == u.Index);
			return new
			{
				ranking = rank, uIndex = u.Index, nickName = u.NickName, country = u.Country, userLv = u.Level, userid = (long)u.Index, so_userid = u.Key, soType = u.SocialType,
				goldCount = 0, silverCount = 0, bronzeCount = 0, score, profileURL = u.ProfileURL, rewardID = 0, rewardCount = 0, battleKind = 0, battleIndex = mine?.Index ?? 0
			};
		}

		/// <summary>A new week closes the league season: each player in it gets the reward of their rank (the reward table's
		/// first grade), their rank, points and battles become the last season's result, and the points start again.</summary>
		void Season()
		{
			if (St.RivalWeek == WeekStart) return;
			if (St.RivalWeek != 0)
				foreach (var (a, rank, score) in Rank(o => o.RivalPoint).Where(x => x.score > 0 || x.a.RivalRound > 0))
				{
					var (id, count) = rank == 1 ? (901, 10) : rank <= 5 ? (901, 5) : rank < GroupUsers ? (1002, 5) : (0, 0);
					Grant(a, id, count);
					a.RivalLast = JObject.FromObject(new { myRank = rank, myScore = score, rewardID = id, rewardCount = count, winCount = a.RivalWin, loseCount = a.RivalLose, drawCount = a.RivalDraw, getRivalPoint = score });
					a.RivalResult = 1;
					a.RivalPoint = a.RivalWin = a.RivalLose = a.RivalDraw = a.RivalRound = 0;
				}
			St.RivalWeek = WeekStart;
		}

		[P(7401)]
		object RivalRanking(Req r)
		{
			Season();
			var a = r.A;
			var ranks = Rank(o => o.RivalPoint);
			var list = ranks.Take(GroupUsers).Select(x => RivalRow(a, x.a, x.rank, x.score)).ToList();
			int my = ranks.First(x => x.a == a).rank;
			return Ok(new
			{
				list, total_list = list, times = 0, endTime = WeekEnd, myRank = my, myScore = a.RivalPoint, rivalGroup = 1, myTotalRank = my, lastTotalRank = 0, lastScore = 0,
				battleUseEnergy = BattleEnergy, battle_round = a.RivalRound,
				my_att_user_list = a.Battles.Where(x => x.Result != null).Select(x => new { uIndex = x.Other, nickName = Other(x.Other)?.NickName ?? "", battleIndex = x.Index, winFlag = (int)x.Result["result"] == 1 ? 1 : 0, viewResult = 1 }),
				other_att_user_list = St.Accounts.Where(o => o != a).SelectMany(o => o.Battles.Where(x => x.Other == a.Index && x.Result != null).Select(x => new { uIndex = o.Index, nickName = o.NickName, battleIndex = x.Index, winFlag = (int)x.Result["result"] == 1 ? 0 : 1, viewResult = 1 })),
				battle_time_list = new[] { new { bIndex = 1, stTime = WeekStart, endTime = WeekEnd } }
			});
		}

		/// <summary>Last season's league result, its reward paid at the close (the list: the players' last ranks); seen once.</summary>
		[P(7403)]
		object RivalResult(Req r)
		{
			Season();
			var l = r.A.RivalLast ?? new JObject { ["myRank"] = 0, ["myScore"] = 0, ["rewardID"] = 0, ["rewardCount"] = 0 };
			r.A.RivalResult = 0;
			var list = St.Accounts.Where(o => o.RivalLast != null).OrderBy(o => (int)o.RivalLast["myRank"]).Select(o => RivalRow(r.A, o, (int)o.RivalLast["myRank"], (int)o.RivalLast["myScore"]));
			return Ok(new { list, myRank = l["myRank"], myScore = l["myScore"], rivalGroup = 1, myTotalRank = l["myRank"], newRivalGroup = 1, rewardID = l["rewardID"], rewardCount = l["rewardCount"], lastLeague = 0 });
		}

		/// <summary>The battles of last season (the current one before any closed).</summary>
		[P(7410)]
		object LastBattle(Req r)
		{
			Season();
			var l = r.A.RivalLast;
			return Ok(new { my_info = l != null ? new { winCount = (int)l["winCount"], loseCount = (int)l["loseCount"], drawCount = (int)l["drawCount"], getToken = r.A.Count(RivalPending), getRivalPoint = (int)l["getRivalPoint"] }
				: new { winCount = r.A.RivalWin, loseCount = r.A.RivalLose, drawCount = r.A.RivalDraw, getToken = r.A.Count(RivalPending), getRivalPoint = r.A.RivalPoint } });
		}

		/// <summary>Collects the tokens the battles won.</summary>
		[P(7411)]
		object RivalToken(Req r)
		{
			int t = r.A.Count(RivalPending);
			r.A.Token += t;
			r.A.Counters.Remove(RivalPending);
			return Ok(new { battle_round = r.A.RivalRound, getToken = t, myToken = r.A.Token });
		}

		// ---- Time attack (9010-9014) ----

		/// <summary>A time attack run: energy and one of the day's tries are spent; the fish come back. ret 3 no tries left, 4 short of energy.</summary>
		[P(9010)]
		object TimeAttackStart(Req r)
		{
			var a = r.A;
			if (a.Count(Daily(80)) >= TaMax) return 3;
			if (!SpendEnergy(a, BattleEnergy)) return 4;
			a.Add(Daily(80), 1);
			a.TaIndex = St.NextItem++;
			return Ok(new { fishList = FishList(a, 20), challengeCount = a.Count(Daily(80)), maxChallenge = TaMax, challengeIDX = a.TaIndex, myEnergy = a.Energy, useEnergy = BattleEnergy });
		}

		[P(9011)]
		object TimeAttackLog(Req r) => r.L("challengeIDX") == r.A.TaIndex ? 1 : 0;

		/// <summary>The run's end: the best run (most fish, then least time) is kept for the ranking;
		/// exp and rival points for the fish.</summary>
		[P(9012)]
		object TimeAttackEnd(Req r)
		{
			var a = r.A;
			if (r.L("challengeIDX") != a.TaIndex || a.TaIndex == 0) return 0;
			a.TaIndex = 0;
			int n = r.I("fishCount"), t = r.I("battleTime");
			if (n > a.TaRound || (n == a.TaRound && n > 0 && t < a.TaTime)) { a.TaRound = n; a.TaTime = t; }
			AddExp(a, 10 * n);
			a.RivalPoint += n;
			return Ok(new { myLv = a.Level, uExp = a.Exp, nExp = a.NextExp, tExp = a.TotalExp, myEnergy = a.Energy, myEnergyTime = a.EnergyTime, plusRP = n, myRP = a.RivalPoint });
		}

		/// <summary>The time attack ranking of the week (type 1: last week's, none kept); myRound -1: no record.</summary>
		[P(9013)]
		object TimeAttackRanking(Req r)
		{
			var a = r.A;
			var ranks = St.Accounts.Where(o => o.TaRound > 0).OrderByDescending(o => o.TaRound).ThenBy(o => o.TaTime).ToList();
			bool last = r.I("type") == 1;
			return Ok(new
			{
				myRank = last ? 0 : ranks.IndexOf(a) + 1, myRound = last || a.TaRound == 0 ? -1 : a.TaRound, myTime = a.TaTime, startTime = WeekStart, endTime = WeekEnd,
				challengeCount = a.Count(Daily(80)), maxChallenge = TaMax, resetBucks = TaReset, useEnergy = BattleEnergy,
				rank_list = last ? new object[0] : ranks.Take(50).Select((u, i) => (object)new
				{
					ranking = i + 1, uIndex = u.Index, profileURL = u.ProfileURL, nickName = u.NickName, country = u.Country, userLv = u.Level, userid = (long)u.Index,
					so_userid = u.Key, soType = u.SocialType, round = u.TaRound, time = u.TaTime
				}).ToArray(),
				reward_list = new[] { new { st_rank = 1, end_rank = 1, rewardID = 901, rewardCount = 20, chPoint = 30 }, new { st_rank = 2, end_rank = 10, rewardID = 901, rewardCount = 10, chPoint = 10 }, new { st_rank = 11, end_rank = 100, rewardID = 1002, rewardCount = 5, chPoint = 1 } }
			});
		}

		/// <summary>The day's tries again, for bucks (ret 3 short).</summary>
		[P(9014)]
		object TimeAttackReset(Req r)
		{
			if (!Pay(r.A, 0, TaReset)) return 3;
			r.A.Counters.Remove(Daily(80));
			return Ok(new { challengeCount = 0, maxChallenge = TaMax, myBucks = r.A.Bucks });
		}

		// ---- Tournament: one a day on the first map (kind 0, the beginners' contest), in its hours (State.TournamentStart/End); type 1: the most of its target fish wins ----

		/// <summary>Today's target fish.</summary>
		int TournamentFish { get { var f = Data.MapFish(101).FindAll(i => i < 500); return f.Count == 0 ? 0 : f[Today % f.Count]; } }

		object TournamentRow(Account a, int day, bool result)
		{
			var ranks = St.Accounts.Where(o => o.Tournament.ContainsKey(101)).OrderByDescending(o => o.Tournament[101]).ToList();
			return new
			{
				tKind = 0, tIndex = day, tMap = 101, tFish = TournamentFish, tType = 1, tDay = (int)UtcNow.DayOfWeek, tStTime = St.TournamentStart, tEndTime = St.TournamentEnd,
				tIsOpen = !result, myRanking = ranks.IndexOf(a) + 1, myScore = a.Tournament.TryGetValue(101, out var s) ? s : 0f, tIsResult = result
			};
		}

		[P(7100)]
		object TournamentList(Req r) => Ok(new { myTournament = Today, list = new[] { TournamentRow(r.A, Today, UtcNow.ToLocalTime().Hour * 100 + UtcNow.ToLocalTime().Minute >= St.TournamentEnd) } });

		[P(7105)]
		object TournamentRecord(Req r)
		{
			var ranks = St.Accounts.Where(o => o.Tournament.ContainsKey(101)).OrderByDescending(o => o.Tournament[101]).ToList();
			return Ok(new { myRank = ranks.IndexOf(r.A) + 1, myScore = r.A.Tournament.TryGetValue(101, out var s) ? s : 0f });
		}

		/// <summary>Enters the tournament of a map for its energy: succ 1 with getEnergy 0 (the entry gives none), or succ 2
		/// refused when short of energy.</summary>
		[P(7101)]
		object TournamentEnter(Req r)
		{
			const int use = 1;
			if (!SpendEnergy(r.A, use)) return Ok(new { succ = 2, getEnergy = 0 });
			int map = r.I("mapIndex");
			if (!r.A.Tournament.ContainsKey(map)) r.A.Tournament[map] = 0;
			return Ok(new { succ = 1, getEnergy = 0, energy = r.A.Energy, energyTime = r.A.EnergyTime });
		}

		/// <summary>The ranking of a map's tournament: the target fish caught in it.</summary>
		[P(7102)]
		object TournamentRanking(Req r)
		{
			int map = r.I("mapIndex");
			var ranks = St.Accounts.Where(o => o.Tournament.ContainsKey(map)).OrderByDescending(o => o.Tournament[map]).ToList();
			return Ok(new
			{
				rankList = ranks.Take(50).Select(u => new { userName = u.NickName, country = u.Country, userLv = u.Level, score = u.Tournament[map], profileURL = u.ProfileURL }),
				myRanking = ranks.IndexOf(r.A) + 1, myScore = r.A.Tournament.TryGetValue(map, out var s) ? s : 0f
			});
		}

		/// <summary>The tournament's prizes by rank (bucks).</summary>
		[P(7103)]
		object TournamentPrize(Req r) => Ok(new { prizeList = new[] { new { rRank = 1, rewardId = 1, rReward = 20 }, new { rRank = 3, rewardId = 1, rReward = 10 }, new { rRank = 10, rewardId = 1, rReward = 2 } } });

		/// <summary>Balances and the rival league state: group, rank, points, last result, rounds, the
		/// season's end.</summary>
		[P(4009)]
		object ChangeInfo(Req r)
		{
			Season();
			var a = r.A;
			return Ok(new
			{
				SC = a.Coins, bucks = a.Bucks, energy = a.Energy, energyTime = a.EnergyTime, token = a.Token, fPoint = a.FPoint,
				rGroup = 1, rRank = Rank(o => o.RivalPoint).First(x => x.a == a).rank, rPoint = a.RivalPoint, rResult = a.RivalResult, rTimes = a.RivalRound, rEndTime = WeekEnd
			});
		}

		// ---- Championship: the week's catches ----

		int ChampScore(Account a, int week) => a.WeekCaught.TryGetValue(week, out var n) ? n : 0;

		object ChampRow(Account u, int rank, int score) => new
		{
			uIndex = u.Index, ranking = rank, nickName = u.NickName, country = u.Country, userLv = u.Level, userid = (long)u.Index, goldCount = 0, silverCount = 0, bronzeCount = 0,
			score, so_userid = u.Key, soType = u.SocialType, profileURL = u.ProfileURL
		};

		/// <summary>The week of the championship: weeks since the server started, from 1 (type 3: last week's standing).</summary>
		int Weeks => (int)((WeekStart - St.Started + Week - 1) / Week) + 1;
		const long Week = 7L * 24 * 3600 * 1000;

		[P(7301)]
		object ChampRanking(Req r)
		{
			int week = r.I("type") == 3 ? Weeks - 1 : Weeks;
			var ranks = Rank(a => ChampScore(a, week));
			return Ok(new { list = ranks.Take(50).Select(x => ChampRow(x.a, x.rank, x.score)), times = Weeks, endTime = WeekEnd, myRank = ranks.First(x => x.a == r.A).rank, myScore = ChampScore(r.A, week) });
		}

		/// <summary>The hall of fame: by level and experience.</summary>
		[P(7302)]
		object HallOfFame(Req r)
		{
			var ranks = Rank(o => o.TotalExp);
			return Ok(new { list = ranks.Take(50).Select(x => ChampRow(x.a, x.rank, x.score)), myRank = ranks.First(x => x.a == r.A).rank, myPoint = r.A.TotalExp });
		}

		/// <summary>The top ten of last week, of those who caught in it, shown in the lobby and the loading tips.</summary>
		[P(7303, NoAccount = true)]
		object ChampTop(Req r) => Ok(new { list = Rank(a => ChampScore(a, Weeks - 1)).Where(x => x.score > 0).Take(10).Select(x => ChampRow(x.a, x.rank, x.score)), times = 0, updateDay = UtcNow.ToString("yyyy-MM-dd") });

		/// <summary>Another player's equipped gear.</summary>
		[P(7304)]
		object UserEquip(Req r)
		{
			var u = Other(r.I("viewUserIndex"));
			if (u == null) return 0;
			Gear Eq(int k) => u.GearAt(u.Equip[k]);
			return Ok(new { userLv = u.Level, rodID = Eq(0)?.Id ?? 0, rodLv = Eq(0)?.Level ?? 0, lineID = Eq(1)?.Id ?? 0, lineLv = Eq(1)?.Level ?? 0, lureID = Eq(2)?.Id ?? 0, reelID = Eq(3)?.Id ?? 0 });
		}
	}
}
