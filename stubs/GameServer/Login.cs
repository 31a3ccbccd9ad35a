// The server stand-in: sign-in, account and start-up protocols (2001-2095, 4007-4025).
using System;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		static readonly string[] BadWords = { "admin", "gm", "operator" };

		object LoginReply(Account a) => Ok(new
		{
			userindex = a.Index, nickName = a.NickName, userLv = a.Level, userExp = a.Exp, nextExp = a.NextExp, totalExp = a.TotalExp,
			message = a.Message, SC = a.Coins, energy = a.Energy, energyTime = a.EnergyTime, gauge = a.Gauge, coin = a.Bucks, fPoint = a.FPoint,
			token = a.Token, vipUse = a.VipEnd > Now ? 1 : 0, vipEndTime = a.VipEnd, vipFreeEndTime = 0L, remainDay = VipDays(a), vipMax = a.VipMax, nickChangeAble = a.TempNick ? 1 : 0,
			aos = 1, ios = 1, profileShowFlag = a.ProfileShow, chargeCount = a.ChargeCount
		});

		bool NickTaken(string nick, Account self) => St.Accounts.Any(o => o != self && o.NickName == nick);

		/// <summary>Which sign-in this id is used with: the type the client names (4 a platform player, -1 a guest) is
		/// kept for the id, for its account made later by 4020 too. The sign-in protocols (4020-4023) find the account by
		/// the sign-in id alone: after a logout the client still sends the old user index.</summary>
		[P(4023, NoAccount = true)]
		object SocialCheck(Req r)
		{
			St.SignIns[r.S("socialID")] = r.I("socialType");
			var a = St.Accounts.FirstOrDefault(o => o.Key == r.S("socialID"));
			if (a == null) return Ok(new { socialType = r.I("socialType"), socialID = r.S("socialID"), userid = r.S("userid") });
			a.SocialType = r.I("socialType");
			return Ok(new { socialType = a.SocialType, socialID = a.Key, userid = a.Key });
		}

		/// <summary>Account check before the login: a new id gets nickChangeAble 1 (a nickname to choose).</summary>
		[P(4021, NoAccount = true)]
		object CheckAccount(Req r)
		{
			var a = St.Accounts.FirstOrDefault(o => o.Key == LoginKey(r));
			if (a == null) return Ok(new { userindex = 0, nickName = "", userLv = 1, bucks = 0, SC = 0, lastCon = "", nickChangeAble = 1 });
			return Ok(new { userindex = a.Index, nickName = a.NickName, userLv = a.Level, bucks = a.Bucks, SC = a.Coins, lastCon = a.Seen.ToString(), nickChangeAble = a.TempNick ? 1 : 0 });
		}

		/// <summary>The login (4022 by the sign-in id, 4020 with the nickname typed): creates the account
		/// on first use with the starting gear; ret 2 when the nickname is taken.</summary>
		[P(4020, 4022, NoAccount = true)]
		object LoginGame(Req r)
		{
			string key = LoginKey(r);
			if (key == "") return 0;
			string nick = r.S("nickName");
			bool named = nick != "" && nick != "0";
			var a = St.Accounts.FirstOrDefault(o => o.Key == key);
			if (named && NickTaken(nick, a)) return 2;
			if (a == null) { a = NewAccount(key, St.SignIns.TryGetValue(key, out int type) ? type : r.I("socialType")); if (named) a.NickName = nick; }	// the nickname chosen; one change (2002) is left
			string url = r.S("profileURL");
			if (url != "" && url != "0") a.ProfileURL = url;
			if (r.S("coCode") != "") a.Country = r.S("coCode");
			Refill(a);
			return LoginReply(a);
		}

		/// <summary>Links the account to a platform sign-in id.</summary>
		[P(4024)]
		object LinkAccount(Req r)
		{
			string id = r.S("userid");
			if (id == "" || St.Accounts.Any(o => o != r.A && o.Key == id)) return 0;
			r.A.Key = id;
			r.A.SocialType = r.I("socialType");
			return 1;
		}

		/// <summary>Switches to the signed-in social id: 1 the account moves to it (new), 2 an account
		/// of that id already exists and replaces the current one.</summary>
		[P(4025, NoAccount = true)]
		object ChangeId(Req r)
		{
			string id = r.S("userid") != "" ? r.S("userid") : r.S("facebookid");
			var other = St.Accounts.FirstOrDefault(o => o.Key == id);
			if (other != null && other != r.A) return new { ret = 2, data = new { userindex = other.Index } };
			if (r.A == null || id == "") return 0;
			r.A.Key = id;
			return new { ret = 1, data = new { userindex = r.A.Index } };
		}

		[P(2001, NoAccount = true)]
		object WordList(Req r) => Ok(new { version = 1, WordList = BadWords.Select(w => new { word = w }) });

		/// <summary>Nickname change, once (refused after it): ret 2 when another account has it.</summary>
		[P(2002)]
		object ChangeNick(Req r)
		{
			string nick = r.S("nickName");
			if (!r.A.TempNick || nick == "" || BadWords.Contains(nick.ToLower())) return 0;
			if (NickTaken(nick, r.A)) return 2;
			r.A.NickName = nick;
			r.A.TempNick = false;
			return Ok(new { nickName = nick });
		}

		/// <summary>A signature check of the client: nothing is checked here.</summary>
		[P(2092, NoAccount = true)]
		object SignCheck(Req r) => Ok(new { serverTime = Now });

		/// <summary>Profile shown to others on or off.</summary>
		[P(2004)]
		object ProfileFlag(Req r)
		{
			r.A.ProfileShow = r.I("agreeFlag");
			return Ok(new { nickName = r.A.NickName, make_nick = r.A.TempNick ? 0 : 1 });
		}

		/// <summary>Uses (count below 0 gains) a consumable item; refused when short.</summary>
		[P(2005)]
		object UseItem(Req r)
		{
			int id = r.I("itemindex"), n = r.I("itemcount");
			if (r.A.Item(id) < n) return 2;
			r.A.Items[id] = r.A.Item(id) - n;
			return Ok(new { itemindex = id, itemcount = r.A.Item(id) });
		}

		/// <summary>A notice or video seen to its end: nothing to keep.</summary>
		[P(2030)]
		object ViewDone(Req r) => 1;

		/// <summary>Everything the account owns: gear by kind, consumables, what is equipped, the best
		/// size of each fish, the tutorials done, and each map's spot album quest with its count.</summary>
		[P(2040)]
		object Inventory(Req r)
		{
			var a = r.A;
			object Kind(int k) => a.Gear.Where(g => g.Kind == k).Select(g => new { id = g.Id, index = g.Index, upgrade = g.Level, duration = g.Dur, count = g.Count });
			var maps = Enumerable.Range(101, 16).ToList();
			return Ok(new
			{
				rodList = Kind(0), lineList = Kind(1), lureList = Kind(2), reelList = Kind(3),
				itemList = a.Items.Select(kv => new { id = kv.Key, index = 0L, upgrade = 0, duration = 0f, count = kv.Value }),
				rodIndex = a.Equip[0], lineIndex = a.Equip[1], lureIndex = a.Equip[2], reelIndex = a.Equip[3],
				fishList = a.Caught.Keys.Select(f => new { fishid = f, size = a.Best.TryGetValue(f, out var b) ? b : 0 }),
				helpEnd = a.Counters.Where(kv => kv.Key >= 7100 && kv.Key < 7200).Select(kv => kv.Key - 7100),
				spotQuest = maps.Select(m => SpotQuest(a, m)),
				spotCount = maps.Select(m => a.SpotFish.TryGetValue(m, out var s) ? s.Count : 0)
			});
		}

		/// <summary>A tutorial seen to its end (id = its index).</summary>
		[P(4014)]
		object HelpEnd(Req r)
		{
			r.A.Counters[7100 + r.I("id")] = 1;
			return 1;
		}

		/// <summary>Attendance of the day (1 to 7 in the cycle).</summary>
		[P(2070)]
		object Attendance(Req r)
		{
			bool isNew = Attend(r.A);
			return Ok(new { conCount = r.A.AttendCount, newMail = isNew ? 1 : 0 });
		}

		/// <summary>A new day's visit moves the seven-day cycle on and mails its reward (coins, more each day).</summary>
		bool Attend(Account a)
		{
			if (a.AttendDay == Today) return false;
			a.AttendDay = Today;
			a.AttendCount = a.AttendCount % 7 + 1;
			SendMail(a, 1, a.AttendCount == 7 ? 901 : 900, a.AttendCount == 7 ? 10 : 100 * a.AttendCount);
			return true;
		}

		/// <summary>Server state: open (ret 1) or the state's maintenance ret (80, 81, 90) with its texts; the
		/// client's game version unless the state has a newer one; no ads; the state's notices.</summary>
		[P(2080, NoAccount = true)]
		object ServerState(Req r) => St.Maintenance != 0 ? new { ret = St.Maintenance, data = St.MaintenanceData } : new { ret = 1, adStatus = 0, adTime = 0,
			version = St.Version != 0 ? St.Version : Math.Min(r.I("gamever"), 100), forceUpdate = St.ForceUpdate, notice = St.Notices, data = new { serverIP = "127.0.0.1", message = "", sStatus = 0 } };

		/// <summary>No downloadable assets.</summary>
		[P(2081, NoAccount = true)]
		object AssetList(Req r) => Ok(new { asset_list = new object[0] });

		/// <summary>A cheat report: accepted and ignored (no anti-cheat here).</summary>
		[P(2093, NoAccount = true)]
		object CheatReport(Req r) => 1;

		/// <summary>Leaves the game: the account is deleted.</summary>
		[P(2095)]
		object Unregister(Req r)
		{
			St.Accounts.Remove(r.A);
			foreach (var o in St.Accounts) { o.Friends.Remove(r.A.Index); o.Requests.Remove(r.A.Index); }
			return 1;
		}

		/// <summary>Promotional push messages on (1) or off (0).</summary>
		[P(4007)]
		object PushFlag(Req r)
		{
			r.A.Message = r.I("msg");
			return Ok(new { message = r.A.Message });
		}

		/// <summary>Store table: sale and price per store index (1004004: a friend-point gacha).</summary>
		[P(4008, NoAccount = true)]
		object StoreInfo(Req r) => new { ret = 1, data = new[] { new { storeIndex = 1004004, sales = 0, price = 100 } } };

		/// <summary>The inbox.</summary>
		[P(4010)]
		object MailList(Req r)
		{
			r.A.Mails.RemoveAll(m => m.ExpTime < Now);
			var mails = r.A.Mails.Where(m => m.Type != GiftType).ToList();	// friends' gifts are listed by 3005
			return new
			{
				ret = 1,
				mailCount = mails.Count,
				mailList = mails.Select(m => new { mailIndex = m.Index, messageType = m.Type, rewardItemType = m.RewardId, rewardItemAmount = m.Amount, expTime = m.ExpTime, sender = m.From })
			};
		}

		/// <summary>The day's first visit: attendance (newMail 1 when it was just recorded) and the
		/// consecutive count.</summary>
		[P(4012)]
		object DailyConnect(Req r)
		{
			bool isNew = Attend(r.A);
			return new { ret = 1, newMail = isNew ? 1 : 0, conCount = r.A.AttendCount };
		}

		/// <summary>Numbers of the protocol range that the game's client never sends: the player's totals.</summary>
		[P(3014, 3023, 3024, 3025, 5018, 6024)]
		object Unused(Req r) => Ok(Totals(r.A));
	}
}
