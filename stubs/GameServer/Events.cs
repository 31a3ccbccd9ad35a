// The server stand-in: the events (3015-3022 gold bars, board game, roulette; 3026-3028 gold fish;
// 3029-3031 bingo, which is not running).
// Every event runs for the current week; catches bring its gold bars, dice, spins and gold fish.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int ECoin = 301, ECoinStep = 302, Dice = 303, DayDice = 304, Step = 305, Finish = 306, Spin = 307, DaySpin = 308, SpinFinish = 309, Gold = 310, GoldStep = 311;
		const int MaxDayDice = 10, BoardSize = 20;

		static long WeekStart => new DateTimeOffset(DateTime.UtcNow.Date.AddDays(-(((int)DateTime.UtcNow.DayOfWeek + 6) % 7))).ToUnixTimeMilliseconds();
		static long WeekEnd => WeekStart + 7L * 24 * 3600 * 1000;

		static readonly (int need, int id, int count)[] ECoinRewards = { (10, 900, 500), (30, 901, 5), (60, 1002, 10), (100, 901, 20) };
		static readonly (int need, int id, int count, int id2, int count2)[] GoldRewards = { (1, 900, 1000, 0, 0), (3, 901, 5, 0, 0), (5, 1002, 10, 901, 5) };
		static readonly int[] RoulettePoints = { 1, 2, 3, 5, 1, 2, 3, 10 };

		/// <summary>A catch during the week's events.</summary>
		void EventCatch(Account a, int fish)
		{
			a.Add(ECoin, 1);
			if (a.Count(Daily(DayDice)) < MaxDayDice) { a.Add(Daily(DayDice), 1); a.Add(Dice, 1); }
			if (a.Count(Daily(DaySpin)) < MaxDayDice) { a.Add(Daily(DaySpin), 1); a.Add(Spin, 1); }
			if (fish == 801 || fish == 802) { a.Add(Gold, 1); a.Add(Gold + fish, 1); }
		}

		// ---- Gold bars ----

		[P(3015)]
		object GoldBarEvent(Req r) => Ok(new
		{
			startTime = WeekStart, endTime = WeekEnd, eventRatio = 1, myECoin = r.A.Count(ECoin), getEventCoinReward = r.A.Count(ECoinStep),
			event_header_img = "", event_body_img = "", event_type = 1,
			event_reward_list = ECoinRewards.Select(x => new { eventCoin = x.need, rewardID = x.id, rewardCount = x.count })
		});

		[P(3016)]
		object GoldBarSync(Req r) => Ok(new { myECoin = r.A.Count(ECoin), getEventCoinReward = r.A.Count(ECoinStep) });

		/// <summary>The next gold bar reward (ret 2 before enough bars).</summary>
		[P(3017)]
		object GoldBarReward(Req r)
		{
			int k = r.A.Count(ECoinStep);
			if (k >= ECoinRewards.Length || r.A.Count(ECoin) < ECoinRewards[k].need) return 2;
			var x = ECoinRewards[k];
			Grant(r.A, x.id, x.count);
			r.A.Add(ECoinStep, 1);
			return Ok(new { myECoin = r.A.Count(ECoin), getEventCoinReward = r.A.Count(ECoinStep), rewardID = x.id, rewardCount = x.count });
		}

		// ---- Board game: dice move a piece round a board ----

		[P(3018)]
		object BoardEvent(Req r) => Ok(new
		{
			startTime = WeekStart, endTime = WeekEnd, resetTime = NextDay, maxDayDice = MaxDayDice, myStep = r.A.Count(Step), finishCount = r.A.Count(Finish),
			myDice = r.A.Count(Dice), dayGetDice = r.A.Count(Daily(DayDice)), event_header_img = "", event_body_img = "",
			step_reward_list = Enumerable.Range(1, BoardSize).Select(s => new { dStep = s, rewardID = s % 5 == 0 ? 901 : 900, rewardCount = s % 5 == 0 ? 2 : 100 }),
			finish_reward_list = Enumerable.Range(1, 5).Select(f => new { finishCount = f, rewardID = 1002, rewardCount = 5 * f })
		});

		/// <summary>Rolls a die: the piece moves and the square's reward is given (ret 3: no dice).</summary>
		[P(3019)]
		object RollDice(Req r)
		{
			var a = r.A;
			if (a.Count(Dice) <= 0) return 3;
			a.Add(Dice, -1);
			int roll = rnd.Next(1, 7), step = a.Count(Step) + roll;
			if (step >= BoardSize)
			{
				step -= BoardSize;
				a.Add(Finish, 1);
				Grant(a, 1002, 5 * Math.Min(5, a.Count(Finish)));
			}
			a.Counters[Step] = step;
			if (step > 0) Grant(a, step % 5 == 0 ? 901 : 900, step % 5 == 0 ? 2 : 100);
			return Ok(new { step = roll, myStep = step, myFinish = a.Count(Finish), myDiceCount = a.Count(Dice) });
		}

		// ---- Roulette ----

		[P(3020)]
		object RouletteEvent(Req r) => Ok(new
		{
			startTime = WeekStart, endTime = WeekEnd, resetTime = NextDay, maxDayRoulette = MaxDayDice, finishCount = r.A.Count(SpinFinish), myCount = r.A.Count(Spin),
			dayGetCount = r.A.Count(Daily(DaySpin)), event_header_img = "", event_body_img = "",
			roulette_reward_list = RoulettePoints.Select((p, i) => new { dStep = i, rewardID = 1002, rewardCount = p }),
			finish_reward_list = Enumerable.Range(1, 5).Select(f => new { finishCount = f * 10, rewardID = 901, rewardCount = 5 })
		});

		/// <summary>Spins (ret 3: no spins left): the slot it stops on.</summary>
		[P(3021)]
		object SpinRoulette(Req r)
		{
			if (r.A.Count(Spin) <= 0) return 3;
			int slot = rnd.Next(RoulettePoints.Length);
			r.A.Counters[Daily(SpinFinish + 1)] = slot + 1;
			return Ok(new { point = slot });
		}

		/// <summary>Takes the spin's reward (the slot the last spin gave).</summary>
		[P(3022)]
		object RouletteResult(Req r)
		{
			var a = r.A;
			int slot = a.Count(Daily(SpinFinish + 1)) - 1;
			if (slot < 0 || a.Count(Spin) <= 0) return 3;
			a.Counters.Remove(Daily(SpinFinish + 1));
			a.Add(Spin, -1);
			a.Add(SpinFinish, 1);
			Grant(a, 1002, RoulettePoints[slot]);
			return Ok(new { point = RoulettePoints[slot], myFinish = a.Count(SpinFinish), myCount = a.Count(Spin) });
		}

		// ---- Gold fish ----

		[P(3026)]
		object GoldFishEvent(Req r) => Ok(new
		{
			startTime = WeekStart, endTime = WeekEnd, F801 = r.A.Count(Gold + 801), F802 = r.A.Count(Gold + 802), myGoldFish = r.A.Count(Gold),
			getEventReward = r.A.Count(GoldStep), event_body_img = "",
			event_reward_list = GoldRewards.Select(x => new { goldFish = x.need, rewardID = x.id, rewardCount = x.count, rewardID2 = x.id2, rewardCount2 = x.count2 })
		});

		[P(3027)]
		object GoldFishSync(Req r) => Ok(new { myGoldFish = r.A.Count(Gold), getEventReward = r.A.Count(GoldStep) });

		/// <summary>The next gold fish reward (ret 2 before enough gold fish).</summary>
		[P(3028)]
		object GoldFishReward(Req r)
		{
			int k = r.A.Count(GoldStep);
			if (k >= GoldRewards.Length || r.A.Count(Gold) < GoldRewards[k].need) return 2;
			var x = GoldRewards[k];
			Grant(r.A, x.id, x.count);
			if (x.id2 != 0) Grant(r.A, x.id2, x.count2);
			r.A.Add(GoldStep, 1);
			return Ok(new { myGoldFish = r.A.Count(Gold), getEventReward = r.A.Count(GoldStep), rewardID = x.id, rewardCount = x.count, rewardID2 = x.id2, rewardCount2 = x.count2 });
		}

		/// <summary>The bingo event (board, reward, ticket from a catch): none runs (ret 2, event over).</summary>
		[P(3029, 3030, 3031)]
		object Bingo(Req r) => 2;
	}
}
