// The server stand-in: main quests, daily missions, star missions, the daily fish album, the fish
// album quests and the spot (per map) album (6010-6012, 6019-6022, 6025-6028).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int MainQuests = 410;	// a quest per stage of the lobby's road (SelectMapPanel.MAX_STAGE)
		static readonly int[] MapOpenQuest = { 0, 1009, 1026, 1052, 1074, 1106, 1136, 1153, 1181, 1197, 1232, 1246, 1259, 1272, 1284, 1304 };

		/// <summary>Main quest id (1001...): in turn they ask for 3 fish, 2 of grade 2 or better,
		/// or 1, of a fish of the newest open map; the reward is coins, or bucks every third. qType is the
		/// stage's kind as the client reads it: 1 a stage of three stars, 3 (the stages whose reward is bucks)
		/// a stage cleared once. stat is the percent chance that a bite is the quest's fish (for a rare fish:
		/// that a rare fish bites; cSystemLure).</summary>
		object MainQuest(Account a, int id)
		{
			int k = id - 1001, type = k % 3;
			int map = 101 + Math.Max(0, MapOpenQuest.Count(t => t > 0 && t < id));
			var fish = Data.MapFish(map);
			if (fish.Count == 0) fish = Data.MapFish(101);
			int goal = type == 0 ? 3 : type == 1 ? 2 : 1;
			return new
			{
				questID = id, rewardID = type == 2 ? 1 : 0, rewardCount = type == 2 ? 5 : 200 * (k / 3 + 1), goalCount = goal,
				questCount = a.QuestCount.TryGetValue(id, out var c) ? c : 0, endCount = a.QuestDone.Count(q => q == id),
				qType = type == 2 ? 3 : 1, mapNum = map, f_id = fish.Count == 0 ? 0 : fish[k % fish.Count], f_grade = type == 1 ? 2 : 0, stat = 50f
			};
		}

		[P(6019)]
		object QuestList(Req r) => Ok(new { questList = Enumerable.Range(1001, MainQuests).Select(id => MainQuest(r.A, id)) });

		/// <summary>Progress (qEnd 0) or completion (qEnd 1) of a main quest, or of a daily mission
		/// (20000+): the totals come back; ret 6 when already done (a main quest: its three clears, one for type 3).</summary>
		[P(6020)]
		object QuestUpdate(Req r)
		{
			var a = r.A;
			int id = r.I("qID"), end = r.I("qEnd");
			object info = null;
			if (id >= 20000)
			{
				int slot = id - 20000, key = Daily(20 + slot), done = Daily(40 + slot);
				if (end == 1)
				{
					if (a.Count(done) > 0) return 6;
					a.Counters[done] = 1;
					var m = DailyMission(slot);
					Grant(a, m.type, m.amount);
				}
				else a.Add(key, Math.Max(1, r.I("qCount")) > 0 ? 1 : 0);
				info = new { questID = id, questCount = a.Count(key), endCount = a.Count(done) };
			}
			else
			{
				if (id < 1001 || id >= 1001 + MainQuests) return 0;
				var q = (dynamic)MainQuest(a, id);
				if ((int)q.endCount >= ((int)q.qType == 3 ? 1 : 3)) return 6;
				if (end == 1)
				{
					a.QuestDone.Add(id);
					a.QuestCount[id] = 0;	// each clear is a star; the next one's run counts from 0
					Grant(a, (int)q.rewardID, (int)q.rewardCount);
				}
				else a.QuestCount[id] = Math.Max(0, r.I("qCount"));
				info = MainQuest(a, id);
			}
			return Ok(new
			{
				SC = a.Coins, bucks = a.Bucks, myLv = a.Level, uExp = a.Exp, nextExp = a.NextExp, totalExp = a.TotalExp, token = a.Token,
				fPoint = a.FPoint, myEnergy = a.Energy, myEnergyTime = a.EnergyTime, questInfo = info
			});
		}

		/// <summary>The day's missions 20000-20007 (reward type and amount, the goal), as the data file
		/// Data/DailyQuest/Data holds them.</summary>
		static readonly (int type, int amount, int goal)[] DailyMissions = { (0, 100, 1), (0, 200, 3), (0, 500, 3), (0, 500, 3), (1, 2, 3), (0, 300, 3), (1, 1, 1), (1, 5, 7) };
		(int type, int amount, int goal) DailyMission(int slot) => DailyMissions[slot];

		/// <summary>The day's mission progress (1-7) and the all-missions reward.</summary>
		[P(6012)]
		object DailyMissionList(Req r)
		{
			var a = r.A;
			var d = new Dictionary<string, object>();
			for (int i = 0; i < 7; i++)
			{
				d["mProgress" + (i + 1)] = a.Count(Daily(20 + i));
				d["getReward" + (i + 1)] = a.Count(Daily(40 + i));
			}
			d["allChallengeProgress"] = Enumerable.Range(0, 7).Count(i => a.Count(Daily(40 + i)) > 0);
			d["getRewardAll"] = a.Count(Daily(47));
			return Ok(d);
		}

		// ---- Star missions: stars are the main quests' clears; every 5 give tokens ----

		object StarInfo(Account a)
		{
			int k = a.Count(95);		// star missions claimed
			int goal = k >= 9 ? 0 : 5 * (k + 1);
			return new { starCount = a.QuestDone.Count, token = a.Token, questInfo = new { questID = 30001 + k, rewardID = 3, rewardCount = goal == 0 ? 0 : 10, goalCount = goal } };
		}

		[P(6025)]
		object StarQuest(Req r) => Ok(StarInfo(r.A));

		/// <summary>Claims the star mission once enough stars are gathered (ret 2 before).</summary>
		[P(6026)]
		object StarQuestDone(Req r)
		{
			int k = r.A.Count(95);
			if (k >= 9 || r.A.QuestDone.Count < 5 * (k + 1)) return 2;
			r.A.Token += 10;
			r.A.Add(95, 1);
			return Ok(StarInfo(r.A));
		}

		// ---- The daily fish album: three fish to catch, renewed each hour ----

		/// <summary>New daily fish (or a claim when complete = 1: the reward in coins, one of three a day).</summary>
		[P(6021)]
		object DailyAlbumMake(Req r)
		{
			var a = r.A;
			if (r.I("complete") == 1)
			{
				if (a.DailyLeft <= 0) return 2;
				if (Enumerable.Range(0, 3).Any(i => a.Count(6100 + i) == 0)) return 0;
				a.DailyLeft--;
				a.Coins += Math.Max(0, Math.Min(100, r.I("RewardValue")));
			}
			else if (Now < a.DailyReset - 50 * 60 * 1000 && !Pay(a, 0, 5)) return 0;	// an early renew costs 5 bucks
			a.DailyFish = new[] { r.I("fid1"), r.I("fid2"), r.I("fid3") };
			for (int i = 0; i < 3; i++) a.Counters.Remove(6100 + i);
			a.DailyReset = Now + 3600 * 1000L;
			Func<int, int> before = f => a.Caught.ContainsKey(f) ? 1 : 0;
			return Ok(new { token = a.Token, SC = a.Coins, resetTime = a.DailyReset, remainComCount = a.DailyLeft, f_catch1 = before(a.DailyFish[0]), f_catch2 = before(a.DailyFish[1]), f_catch3 = before(a.DailyFish[2]) });
		}

		/// <summary>The daily fish and which were caught; ret 2 when none are set (the client makes them).</summary>
		[P(6022)]
		object DailyAlbumCheck(Req r)
		{
			var a = r.A;
			if (a.Count(Daily(99)) == 0) { a.Counters[Daily(99)] = 1; a.DailyLeft = 3; }
			if (a.DailyFish.All(f => f == 0)) return 2;
			var d = new Dictionary<string, object> { ["resetTimer"] = a.DailyReset, ["endDay"] = Today, ["endCount"] = a.DailyLeft };
			for (int i = 0; i < 3; i++)
			{
				d["f_id" + (i + 1)] = a.DailyFish[i];
				d["f_count" + (i + 1)] = a.Count(6100 + i);
				d["f_grade" + (i + 1)] = Data.Fish.TryGetValue(a.DailyFish[i], out var f) ? f.Grade : 0;
			}
			return Ok(new { album_list = new[] { d } });
		}

		// ---- Fish album quests: catch a fish 10, 20, 30... times, bucks for each ----

		const int AlbumTaken = 10000;	// + fish id: rewards taken

		object AlbumQuestRow(Account a, int fish)
		{
			int taken = a.Count(AlbumTaken + fish);
			return new
			{
				fId = fish, fName = "", fGoal = 10 * (taken + 1), f_count = a.Caught.TryGetValue(fish, out var c) ? c : 0,
				rewardId = 1, rewardValue = 1 + (Data.Fish.TryGetValue(fish, out var f) ? f.Grade : 0), get_reward = taken
			};
		}

		/// <summary>The album missions of every album fish (below 800): the album reads one for each.</summary>
		[P(6010)]
		object AlbumQuestList(Req r) => Ok(new { albumList = Data.Fish.Keys.Where(f => f < 800).OrderBy(i => i).Select(f => AlbumQuestRow(r.A, f)) });

		/// <summary>Takes a fish's album reward (id = the fish; the game shows and adds it): ret 2 before
		/// the goal. get_count = the rewards taken for it.</summary>
		[P(6011)]
		object AlbumQuestDone(Req r)
		{
			int fish = r.I("id"), taken = r.A.Count(AlbumTaken + fish);
			if (!r.A.Caught.TryGetValue(fish, out var c) || c < 10 * (taken + 1)) return 2;
			r.A.Add(AlbumTaken + fish, 1);
			Grant(r.A, 1, 1 + (Data.Fish.TryGetValue(fish, out var f) ? f.Grade : 0));
			return Ok(new { get_count = taken + 1 });
		}

		// ---- Spot album: each map's quests ask for 3, 6, 9... kinds of its fish ----

		object SpotQuest(Account a, int map)
		{
			int kinds = Math.Max(1, Data.MapFish(map).Count), step = a.SpotDone.Count(q => q / 10 == map);
			int goal = Math.Min(kinds, 3 * (step + 1));
			bool done = step > 0 && Math.Min(kinds, 3 * step) >= kinds;
			return new { qIndex = map * 10 + step, qGoal = done ? 0 : goal, rewardID = 1, rewardValue = 3 * (step + 1) };
		}

		/// <summary>The kinds of fish caught on a map.</summary>
		[P(6027)]
		object SpotAlbum(Req r)
		{
			int map = r.I("mapIndex");
			return Ok(new { catchList = r.A.SpotFish.TryGetValue(map, out var s) ? s.OrderBy(i => i).ToList() : new List<int>() });
		}

		/// <summary>Takes the map's spot quest reward (id = its qIndex): ret 2 before its goal; the next
		/// quest (qGoal 0: all done) and the balances come back.</summary>
		[P(6028)]
		object SpotAlbumDone(Req r)
		{
			int q = r.I("id"), map = q / 10;
			var cur = (dynamic)SpotQuest(r.A, map);
			if ((int)cur.qIndex != q || (int)cur.qGoal == 0) return 6;
			if ((r.A.SpotFish.TryGetValue(map, out var s) ? s.Count : 0) < (int)cur.qGoal) return 2;
			r.A.SpotDone.Add(q);
			Grant(r.A, 1, (int)cur.rewardValue);
			return Ok(new { quest = SpotQuest(r.A, map), bucks = r.A.Bucks, SC = r.A.Coins });
		}
	}
}
