// The server stand-in: the aquarium (9001-9009, 9015): caught fish grow in slots and sell for more.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int AquaMax = 12, GrowEnergy = 5;

		object SlotRow(AquaSlot s) => new
		{
			position = s.Position, f_id = s.FishId, f_grade = s.Grade, f_base_we = s.We, f_grow_type = s.GrowType, f_base_price = s.BasePrice, f_grow_price = s.GrowPrice,
			start_time = s.Start, end_time = s.End, b1_type = 900, b1_value = Math.Max(10, s.BasePrice / 5), b1_start_time = s.Start + (s.End - s.Start) / 2,
			b1_end_time = s.End, b_reward = s.BonusReward, f_lock = s.Lock
		};

		object AquaInfo(Account a) => Ok(new
		{
			aquaMax = a.AquaLimit, aquaLimit = AquaMax,	// the client reads aquaMax as the open slots, aquaLimit as the most there can be
			aqua_extension_price_list = Enumerable.Range(a.AquaLimit + 1, Math.Max(0, AquaMax - a.AquaLimit)).Select(p => new { position = p, bucks = SlotPrice(p) }),
			aqua_list = a.Aqua.OrderBy(s => s.Position).Select(SlotRow)
		});

		static int SlotPrice(int position) => 10 * (position - 4);

		[P(9001)]
		object Aquarium(Req r) => AquaInfo(r.A);

		/// <summary>Another player's aquarium, to visit.</summary>
		[P(9009)]
		object VisitAquarium(Req r)
		{
			var u = Other(r.I("otherUserIndex"));
			return u == null ? 0 : AquaInfo(u);
		}

		/// <summary>Players whose aquariums can be visited (friends first).</summary>
		[P(9008)]
		object AquariumUsers(Req r) => Ok(new
		{
			list = St.Accounts.Where(u => u != r.A && u.Aqua.Count > 0).OrderByDescending(u => r.A.Friends.Contains(u.Index)).Take(20).Select(u => UserRow(u, 0, u.Aqua.Count))
		});

		/// <summary>Puts a caught fish in the first free slot, as FishTankToAquaPanel shows it: it grows in a minute
		/// per exp (a rare one in 4 hours), or in a third of that for 5 energy (grow type 1; a rare one in 90 minutes),
		/// and is then worth 1.5 or 2 times its price. The tutorial's grow type 2 is an energy grow that takes no energy.</summary>
		[P(9002)]
		object ToAquarium(Req r)
		{
			var a = r.A;
			int pos = Enumerable.Range(1, a.AquaLimit).FirstOrDefault(p => a.Aqua.All(s => s.Position != p));
			if (pos == 0) return 3;
			int type = r.I("f_grow_type"), id = r.I("f_id"), exp = r.I("f_base_exp");
			if (type == 1 && !SpendEnergy(a, GrowEnergy)) return 2;
			int price = Math.Max(1, r.I("f_base_price"));
			bool rare = id >= 500 && id < 800;
			var slot = new AquaSlot
			{
				Position = pos, FishId = id, Grade = r.I("f_grade"), We = r.S("f_base_we"), GrowType = type, BasePrice = price,
				GrowPrice = (int)Math.Round(price * (type == 0 ? 1.5f : 2f)), Start = Now,
				End = Now + (type == 0 ? (rare ? 4 * 3600 : exp * 60) : (rare ? 90 * 60 : exp * 20)) * 1000L
			};
			a.Aqua.Add(slot);
			var f = a.Tank.LastOrDefault(x => x.Id == slot.FishId);
			if (f != null) a.Tank.Remove(f);
			return Ok(new { energy = a.Energy, aqua_list = new[] { SlotRow(slot) } });
		}

		AquaSlot Slot(Req r) => r.A.Aqua.FirstOrDefault(s => s.Position == r.I("position"));

		/// <summary>Finishes the growth now for bucks: free under two minutes left, then one per five
		/// minutes, at most 20.</summary>
		[P(9003)]
		object QuickGrow(Req r)
		{
			var s = Slot(r);
			if (s == null) return 0;
			int left = (int)((s.End - Now) / 1000);
			int price = left <= 120 ? 0 : Math.Min(20, (left - 1) / 300 + 1);
			if (!Pay(r.A, 0, price)) return 2;
			s.End = s.Start;
			return Ok(new { useBucks = price, bucks = r.A.Bucks });
		}

		/// <summary>The gift halfway through the growth (coins), once.</summary>
		[P(9004)]
		object GrowGift(Req r)
		{
			var s = Slot(r);
			if (s == null || s.BonusReward > 0 || Now < s.Start + (s.End - s.Start) / 2) return 0;
			s.BonusReward = 1;
			r.A.Coins += Math.Max(10, s.BasePrice / 5);
			return Ok(new { b_reward = 1, bucks = r.A.Bucks, SC = r.A.Coins });
		}

		/// <summary>A grown fish's sale: its grown price in coins, or 2 bucks (4 when grown with energy) for a rare one (500-799).</summary>
		static void PaySale(Account a, AquaSlot s)
		{
			if (s.FishId >= 500 && s.FishId < 800) a.Bucks += s.GrowType == 0 ? 2 : 4;
			else a.Coins += s.GrowPrice;
		}

		/// <summary>Sells a grown fish.</summary>
		[P(9005)]
		object SellGrown(Req r)
		{
			var s = Slot(r);
			if (s == null || Now < s.End) return 0;
			r.A.Aqua.Remove(s);
			PaySale(r.A, s);
			return Ok(new { SC = r.A.Coins, bucks = r.A.Bucks });
		}

		/// <summary>Opens the next slot for bucks.</summary>
		[P(9006)]
		object OpenSlot(Req r)
		{
			int pos = r.I("position");
			if (pos == 0) pos = r.A.AquaLimit + 1;
			if (pos != r.A.AquaLimit + 1 || pos > AquaMax) return 0;
			if (!Pay(r.A, 0, SlotPrice(pos))) return 2;
			r.A.AquaLimit = pos;
			return Ok(new { bucks = r.A.Bucks });
		}

		/// <summary>Locks a slot (kept out of selling all) or unlocks it.</summary>
		[P(9007)]
		object LockSlot(Req r)
		{
			var s = Slot(r);
			if (s == null) return 0;
			s.Lock = r.I("f_lock");
			return Ok(new { f_lock = s.Lock });
		}

		/// <summary>Sells every grown fish not locked; the positions still holding fish come back.</summary>
		[P(9015)]
		object SellAllGrown(Req r)
		{
			var sold = r.A.Aqua.Where(s => s.Lock == 0 && Now >= s.End).ToList();
			if (sold.Count == 0) return 0;
			foreach (var s in sold) { r.A.Aqua.Remove(s); PaySale(r.A, s); }
			return Ok(new { SC = r.A.Coins, bucks = r.A.Bucks, aqua_list = r.A.Aqua.Select(s => new { position = s.Position }) });
		}
	}
}
