// The server stand-in: the events (3015-3022 gold bars, board game, roulette; 3026-3028 gold fish;
// 3029-3031 bingo).
// Every event runs for the current week (or to State.EventEnd); catches bring its gold bars, dice, spins and gold fish.
// Each event's rewards go to the inbox as mail of its own type (55 gold bars, 56 board game, 57 roulette, 58 bingo, 65 gold fish).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int ECoin = 301, ECoinStep = 302, Dice = 303, DayDice = 304, Step = 305, Finish = 306, Spin = 307, DaySpin = 308, SpinFinish = 309, Gold = 310, GoldStep = 311;
		const int MaxDayDice = 10, BoardSize = 20;

		static long WeekStart => new DateTimeOffset(UtcNow.Date.AddDays(-(((int)UtcNow.DayOfWeek + 6) % 7))).ToUnixTimeMilliseconds();
		static long WeekEnd => WeekStart + 7L * 24 * 3600 * 1000;
		/// <summary>The events' times: the current week unless the state sets an end (State.EventEnd); outside them a check answers 2 (over).</summary>
		long EventEnd => St.EventEnd != 0 ? St.EventEnd : WeekEnd;
		long EventStart => Math.Min(WeekStart, EventEnd - 1);
		bool EventTime => Now >= EventStart && Now <= EventEnd;

		static readonly (int need, int id, int count)[] ECoinRewards = { (10, 900, 500), (30, 901, 5), (60, 1002, 10), (100, 901, 20) };
		static readonly (int need, int id, int count, int id2, int count2)[] GoldRewards = { (1, 900, 1000, 0, 0), (3, 901, 5, 0, 0), (5, 1002, 10, 901, 5) };
		static readonly int[] RoulettePoints = { 1, 2, 3, 5, 1, 2, 3, 10, 1, 5 };	// the wheel's ten slots

		/// <summary>The last claimed tier's amount (0 before the first), which the client reads as the claimed reward.</summary>
		static int ECoinGot(Account a) => a.Count(ECoinStep) == 0 ? 0 : ECoinRewards[a.Count(ECoinStep) - 1].need;
		static int GoldGot(Account a) => a.Count(GoldStep) == 0 ? 0 : GoldRewards[a.Count(GoldStep) - 1].need;

		/// <summary>A catch during the week's events.</summary>
		void EventCatch(Account a, int fish)
		{
			a.Add(ECoin, 1);
			if (a.Count(Daily(DayDice)) < MaxDayDice) { a.Add(Daily(DayDice), 1); a.Add(Dice, 1); }
			if (a.Count(Daily(DaySpin)) < MaxDayDice) { a.Add(Daily(DaySpin), 1); a.Add(Spin, 1); }
			if (fish == 801 || fish == 802) a.Add(Gold, 1);
		}

		// ---- Gold bars ----

		[P(3015)]
		object GoldBarEvent(Req r) => !EventTime ? 2 : Ok(new
		{
			startTime = EventStart, endTime = EventEnd, eventRatio = 1, myECoin = r.A.Count(ECoin), getEventCoinReward = ECoinGot(r.A),
			event_header_img = "", event_body_img = "", event_type = 1,
			event_reward_list = ECoinRewards.Select(x => new { eventCoin = x.need, rewardID = x.id, rewardCount = x.count })
		});

		[P(3016)]
		object GoldBarSync(Req r) => Ok(new { myECoin = r.A.Count(ECoin), getEventCoinReward = ECoinGot(r.A) });

		/// <summary>The next gold bar reward (ret 3: nothing to receive yet).</summary>
		[P(3017)]
		object GoldBarReward(Req r)
		{
			int k = r.A.Count(ECoinStep);
			if (k >= ECoinRewards.Length || r.A.Count(ECoin) < ECoinRewards[k].need) return 3;
			var x = ECoinRewards[k];
			SendMail(r.A, 55, x.id, x.count);
			r.A.Add(ECoinStep, 1);
			return Ok(new { myECoin = r.A.Count(ECoin), getEventCoinReward = ECoinGot(r.A), rewardID = x.id, rewardCount = x.count });
		}

		// ---- Board game: dice move a piece round a board ----

		[P(3018)]
		object BoardEvent(Req r) => !EventTime ? 2 : Ok(new
		{
			startTime = EventStart, endTime = EventEnd, resetTime = NextDay, maxDayDice = MaxDayDice, myStep = r.A.Count(Step), finishCount = r.A.Count(Finish),
			myDice = r.A.Count(Dice), dayGetDice = r.A.Count(Daily(DayDice)), event_header_img = "", event_body_img = "",
			step_reward_list = Enumerable.Range(1, BoardSize).Select(s => new { dStep = s, rewardID = s % 5 == 0 ? 901 : 900, rewardCount = s % 5 == 0 ? 2 : 100 }),
			finish_reward_list = Enumerable.Range(1, 5).Select(f => new { finishCount = f, rewardID = 1002, rewardCount = 5 * f })
		});

		/// <summary>Rolls a die: the piece moves and the square's reward is mailed; a roll past the finish stops on square 0,
		/// as the client's board does, and mails the lap's reward (ret 3: no dice).</summary>
		[P(3019)]
		object RollDice(Req r)
		{
			var a = r.A;
			if (a.Count(Dice) <= 0) return 3;
			a.Add(Dice, -1);
			int roll = rnd.Next(1, 7), step = a.Count(Step) + roll;
			if (step >= BoardSize)
			{
				step = 0;
				a.Add(Finish, 1);
				SendMail(a, 56, 1002, 5 * Math.Min(5, a.Count(Finish)));
			}
			a.Counters[Step] = step;
			if (step > 0) SendMail(a, 56, step % 5 == 0 ? 901 : 900, step % 5 == 0 ? 2 : 100);
			return Ok(new { step = roll, myStep = step, myFinish = a.Count(Finish), myDiceCount = a.Count(Dice) });
		}

		// ---- Roulette ----

		[P(3020)]
		object RouletteEvent(Req r) => !EventTime ? 2 : Ok(new
		{
			startTime = EventStart, endTime = EventEnd, resetTime = NextDay, maxDayRoulette = MaxDayDice, finishCount = r.A.Count(SpinFinish), myCount = r.A.Count(Spin),
			dayGetCount = r.A.Count(Daily(DaySpin)), event_header_img = "", event_body_img = "",
			roulette_reward_list = RoulettePoints.Select((p, i) => new { dStep = i, rewardID = 1002, rewardCount = p }),
			finish_reward_list = Enumerable.Range(1, 5).Select(f => new { finishCount = f * 10, rewardID = 901, rewardCount = 5 })
		});

		/// <summary>Spins (ret 3: no spins left): the slot it stops on (from 1).</summary>
		[P(3021)]
		object SpinRoulette(Req r)
		{
			if (r.A.Count(Spin) <= 0) return 3;
			int slot = rnd.Next(RoulettePoints.Length);
			r.A.Counters[Daily(SpinFinish + 1)] = slot + 1;
			return Ok(new { point = slot + 1 });
		}

		/// <summary>Takes the spin's reward (the slot the last spin gave) and, at every 10 tries to 50, the finish reward: both mailed.</summary>
		[P(3022)]
		object RouletteResult(Req r)
		{
			var a = r.A;
			int slot = a.Count(Daily(SpinFinish + 1)) - 1;
			if (slot < 0 || a.Count(Spin) <= 0) return 3;
			a.Counters.Remove(Daily(SpinFinish + 1));
			a.Add(Spin, -1);
			a.Add(SpinFinish, 1);
			SendMail(a, 57, 1002, RoulettePoints[slot]);
			if (a.Count(SpinFinish) % 10 == 0 && a.Count(SpinFinish) <= 50) SendMail(a, 57, 901, 5);
			return Ok(new { point = RoulettePoints[slot], myFinish = a.Count(SpinFinish), myCount = a.Count(Spin) });
		}

		// ---- Gold fish ----

		[P(3026)]
		object GoldFishEvent(Req r) => !EventTime ? 2 : Ok(new
		{
			startTime = EventStart, endTime = EventEnd, F801 = St.F801, F802 = St.F802, myGoldFish = r.A.Count(Gold),
			getEventReward = GoldGot(r.A), event_body_img = "",
			event_reward_list = GoldRewards.Select(x => new { goldFish = x.need, rewardID = x.id, rewardCount = x.count, rewardID2 = x.id2, rewardCount2 = x.count2 })
		});

		[P(3027)]
		object GoldFishSync(Req r) => Ok(new { myGoldFish = r.A.Count(Gold), getEventReward = GoldGot(r.A) });

		/// <summary>The next gold fish reward (ret 3: nothing to receive yet).</summary>
		[P(3028)]
		object GoldFishReward(Req r)
		{
			int k = r.A.Count(GoldStep);
			if (k >= GoldRewards.Length || r.A.Count(Gold) < GoldRewards[k].need) return 3;
			var x = GoldRewards[k];
			SendMail(r.A, 65, x.id, x.count);
			if (x.id2 != 0) SendMail(r.A, 65, x.id2, x.count2);
			r.A.Add(GoldStep, 1);
			return Ok(new { myGoldFish = r.A.Count(Gold), getEventReward = GoldGot(r.A), rewardID = x.id, rewardCount = x.count, rewardID2 = x.id2, rewardCount2 = x.count2 });
		}

		// ---- Bingo: tickets from catches are handed in on two 5x5 boards; the last row and column are lines ----

		const int Ticket = 330, BingoDone = 340;

		object Tickets(Account a) => Enumerable.Range(1, 7).Select(t => a.Count(Ticket + t)).ToList();

		/// <summary>Square q (1 to 50): a line (the last column or row) or a hand-in of 1 (board 1) or 2 (board 2) tickets.</summary>
		static (int type, int ticket, int need) Square(int q) => (q - 1) % 25 % 5 == 4 || (q - 1) % 25 >= 20 ? (2, 0, 0) : (1, 1 + (q - 1) % 25 % 7, 1 + (q - 1) / 25);

		[P(3029)]
		object BingoEvent(Req r) => !EventTime ? 2 : Ok(new
		{
			startTime = EventStart, endTime = EventEnd, event_header_img = "", event_body_img = "",
			ticket_ratio = Enumerable.Range(0, 5).Select(_ => Enumerable.Range(1, 7).ToDictionary(t => "Ticket" + t, t => 5)),
			myTicket = Tickets(r.A),
			quest_list = Enumerable.Range(1, 50).Select(q => new
			{
				questNumber = q, questType = Square(q).type, rewardID = Square(q).type == 2 ? 901 : 900, rewardCount = Square(q).type == 2 ? 5 : 100,
				isDone = r.A.Count(BingoDone + q) > 0 ? 1 : 0,
				goal_list = Square(q).type == 1 ? new[] { new { TicketNum = Square(q).ticket, TicketCount = r.A.Count(Ticket + Square(q).ticket), GoalTicketCount = Square(q).need } } : null
			})
		});

		/// <summary>Claims a square: its tickets are handed in (a line needs its squares done) and the reward goes to the inbox;
		/// ret 3 once every square is done, 0 refused.</summary>
		[P(3030)]
		object BingoReward(Req r)
		{
			var a = r.A;
			int q = r.I("questNumber");
			if (!EventTime) return 2;
			if (q < 1 || q > 50 || a.Count(BingoDone + q) > 0) return 0;
			var (type, ticket, need) = Square(q);
			int slot = (q - 1) % 25, first = q - slot;
			var cells = type == 1 ? new List<int>() : Enumerable.Range(0, 25).Where(c => c != slot && (slot % 5 == 4 && c / 5 == slot / 5 || slot >= 20 && c % 5 == slot % 5)).ToList();
			if (type == 1 ? a.Count(Ticket + ticket) < need : cells.Any(c => a.Count(BingoDone + first + c) == 0)) return 0;
			if (type == 1) a.Add(Ticket + ticket, -need);
			a.Counters[BingoDone + q] = 1;
			SendMail(a, 58, type == 2 ? 901 : 900, type == 2 ? 5 : 100);
			return new { ret = Enumerable.Range(1, 50).All(x => a.Count(BingoDone + x) > 0) ? 3 : 1, data = new { questNumber = q, myTicket = Tickets(r.A) } };
		}

		/// <summary>The ticket a caught fish carried.</summary>
		[P(3031)]
		object BingoTicket(Req r)
		{
			int t = r.I("ticketNum");
			if (!EventTime) return 2;
			if (t >= 1 && t <= 7) r.A.Add(Ticket + t, 1);
			return Ok(new { myTicket = Tickets(r.A) });
		}
	}
}
