// The server stand-in's shared rules: a new account, energy, experience, gear and rewards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		public const int MaxEnergy = 50;
		public const long EnergyStep = 5 * 60 * 1000;		// one point every 5 minutes
		static Random rnd = new Random();

		/// <summary>A run repeatable draw by draw: the random generator restarts from the seed (tests do;
		/// in play it stays unseeded).</summary>
		public static void Reseed(int seed) { rnd = new Random(seed); }

		/// <summary>The server's clock: the real one, or one that starts at the UTC moment the setting
		/// GAME_SERVER_CLOCK names (e.g. 2026-12-14T23:59:00Z) and runs on from there (a test may move it).</summary>
		public static TimeSpan ClockShift = DateTime.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_CLOCK"), null,
			System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var t) ? t - DateTime.UtcNow : TimeSpan.Zero;
		public static DateTime UtcNow => DateTime.UtcNow + ClockShift;

		/// <summary>A new account: the data files' first rod, line and lure equipped, with coins,
		/// bucks and full energy.</summary>
		Account NewAccount(string key, int socialType)
		{
			var a = new Account { Index = St.NextIndex++, Key = key, SocialType = socialType, Coins = 3000, Bucks = 30, Energy = MaxEnergy, Token = 0 };
			a.NickName = "Angler" + a.Index;
			for (int kind = 0; kind < 3; kind++)
			{
				var t = kind == 0 ? Data.Rod : kind == 1 ? Data.Line : Data.Lure;
				if (t.Count == 0) continue;
				var g = AddGear(a, kind, t.Keys.Min(), kind == 2 ? 20 : 1);
				a.Equip[kind] = g.Index;
			}
			a.Equip[3] = AddGear(a, 3, 800).Index;	// the basic reel, the skin a first start shows
			a.Items[408] = 3;
			a.Items[409] = 3;
			a.Items[410] = 3;
			St.Accounts.Add(a);
			return a;
		}

		/// <summary>Energy refills one point per step up to the maximum; EnergyTime is the UTC ms of the
		/// next point, 0 when full.</summary>
		void Refill(Account a)
		{
			a.Seen = Now;
			foreach (int k in a.Counters.Keys.Where(k => k >= 1000000 && k / 1000 != Today % 100000).ToList()) a.Counters.Remove(k);	// past days' counts
			if (a.Energy >= MaxEnergy) { a.EnergyTime = 0; return; }
			if (a.EnergyTime == 0) a.EnergyTime = Now + EnergyStep;
			while (a.Energy < MaxEnergy && Now >= a.EnergyTime) { a.Energy++; a.EnergyTime += EnergyStep; }
			if (a.Energy >= MaxEnergy) a.EnergyTime = 0;
		}

		bool SpendEnergy(Account a, int n)
		{
			if (a.Energy < n) return false;
			a.Energy -= n;
			if (a.Energy < MaxEnergy && a.EnergyTime == 0) a.EnergyTime = Now + EnergyStep;
			return true;
		}

		void AddEnergy(Account a, int n)
		{
			a.Energy += n;
			if (a.Energy >= MaxEnergy) a.EnergyTime = 0;
		}

		/// <summary>Adds experience; each full level's worth raises the level.</summary>
		bool AddExp(Account a, int n)
		{
			int before = a.Level;
			a.Exp += Math.Max(0, n);
			a.TotalExp += Math.Max(0, n);
			while (a.Exp >= a.NextExp) { a.Exp -= a.NextExp; a.Level++; }
			return a.Level > before;
		}

		Gear AddGear(Account a, int kind, int id, int count = 1)
		{
			var g = a.GearOf(kind, id);
			if (g != null && kind == 2) { g.Count += count; return g; }
			if (g != null) { g.Count += count; return g; }		// a piece already owned is kept as a spare for upgrades
			var row = Data.Gear(kind, id);
			g = new Gear { Index = St.NextItem++, Kind = kind, Id = id, Count = kind == 2 ? count : 0, Dur = row?.Dur ?? 0 };
			a.Gear.Add(g);
			return g;
		}

		/// <summary>Gives a reward by its id as the game shows it: 100s rods, 200s lines, 300s lures,
		/// 400s items; 0/900 coins, 1/901 bucks, 2/902 energy, 3/1002 tokens, 4 friend points.</summary>
		Gear Grant(Account a, int id, int count)
		{
			switch (id)
			{
				case 0: case 900: a.Coins += count; return null;
				case 1: case 901: a.Bucks += count; return null;
				case 2: case 902: AddEnergy(a, count); return null;
				case 3: case 1002: a.Token += count; return null;
				case 4: a.FPoint += count; return null;
			}
			if (id >= 100 && id < 400) return AddGear(a, id / 100 - 1, id, count);
			if (id >= 400 && id < 500) a.Items[id] = a.Item(id) + count;
			return null;
		}

		bool Pay(Account a, int coins, int bucks)
		{
			if (a.Coins < coins || a.Bucks < bucks) return false;
			a.Coins -= coins;
			a.Bucks -= bucks;
			return true;
		}

		static int Today => int.Parse(UtcNow.ToString("yyyyMMdd"));
		static long NextDay => new DateTimeOffset(UtcNow.Date.AddDays(1)).ToUnixTimeMilliseconds();

		void SendMail(Account to, int type, int rewardId, int amount, string from = "")
		{
			to.Mails.Add(new Mail { Index = St.NextItem++, Type = type, RewardId = rewardId, Amount = amount, ExpTime = Now + 7L * 24 * 3600 * 1000, From = from });
		}

		/// <summary>The player totals many replies carry.</summary>
		object Totals(Account a) => new
		{
			SC = a.Coins, bucks = a.Bucks, myLv = a.Level, uExp = a.Exp, nExp = a.NextExp, nextExp = a.NextExp, tExp = a.TotalExp, totalExp = a.TotalExp,
			token = a.Token, fPoint = a.FPoint, myEnergy = a.Energy, myEnergyTime = a.EnergyTime
		};

		/// <summary>A user as the ranking and friend rows show one.</summary>
		object UserRow(Account u, int rank, int score) => new
		{
			ranking = rank, uIndex = u.Index, nickName = u.NickName, country = u.Country, userLv = u.Level, userid = (long)u.Index,
			so_userid = u.Key, soType = u.SocialType, profileURL = u.ProfileURL, score, goldCount = 0, silverCount = 0, bronzeCount = 0
		};

		/// <summary>Accounts ranked by a score, best first.</summary>
		List<(Account a, int rank, int score)> Rank(Func<Account, int> score) =>
			St.Accounts.Select(a => (a, s: score(a))).OrderByDescending(x => x.s).ThenBy(x => x.a.Index)
				.Select((x, i) => (x.a, i + 1, x.s)).ToList();
	}
}
