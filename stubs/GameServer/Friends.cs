// The server stand-in: friends, friendship gifts, invitations and mail (3000-3013, 4009, 4011).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int GiftType = 100, GiftPoint = 10, GiftMax = 50;

		object FriendRow(Account me, Account u)
		{
			var (myB, otherB, withB) = FriendBattles(me, u);
			return new
			{
				username = u.NickName, userLv = u.Level, totalExp = u.TotalExp, message = u.Message, fuserid = u.Index.ToString(), userIndex = u.Index,
				lastPacketTime = u.Seen, so_userid = u.Key, soType = u.SocialType, sendtime = me.GiftSent.TryGetValue(u.Index, out var d) ? d : 0,
				requestFriend = u.Requests.Contains(me.Index), profileURL = u.ProfileURL, fuserIndex = u.Index, questID = u.QuestDone.Count == 0 ? 1000 : u.QuestDone.Max(),
				myBIndex = myB, otherBIndex = otherB, withBIndex = withB, otherDelTime = 0L
			};
		}

		object FriendList(Account me, IEnumerable<Account> users) => new { ret = 1, GetData = users.Where(u => u != null).Select(u => FriendRow(me, u)) };

		/// <summary>An invitation sent through the platform to a friend (friendID): 5 energy for it; the friend is listed invited for 31 days.</summary>
		[P(3000)]
		object Invite(Req r)
		{
			r.A.InviteCount++;
			r.A.Invited[r.S("friendID")] = Now + 31L * 24 * 3600 * 1000;
			r.A.Add(Daily(70), 1);
			AddEnergy(r.A, 5);
			return Ok(new { inviteCount = r.A.InviteCount, todayInviteCount = r.A.Count(Daily(70)), energy = r.A.Energy });
		}

		/// <summary>The platform friends (comma-separated ids) who play.</summary>
		[P(3001)]
		object PlatformFriends(Req r)
		{
			var ids = r.S("friendsID").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			return FriendList(r.A, St.Accounts.Where(u => ids.Contains(u.Key)));
		}

		/// <summary>The game friends, the player's own row first (the window shows it apart and counts the others).</summary>
		[P(3002)]
		object GameFriends(Req r) => FriendList(r.A, r.A.Friends.Select(Other).Prepend(r.A));

		/// <summary>A friendship gift to a friend (ret 2: already sent today): both get points.</summary>
		[P(3003)]
		object SendGift(Req r)
		{
			int to = r.I("fuserIndex");
			var u = Other(to);
			if (u == null) return 0;
			if (r.A.GiftSent.TryGetValue(to, out var d) && d == Today) return new { ret = 2, data = new { fPoint = r.A.FPoint, sendCount = r.A.Count(Daily(71)) } };
			Gift(r.A, u);
			return Ok(new { fPoint = r.A.FPoint, sendCount = r.A.Count(Daily(71)) });
		}

		void Gift(Account from, Account to)
		{
			from.GiftSent[to.Index] = Today;
			from.Add(Daily(71), 1);
			from.Add(Daily(20 + 6), 1);	// the daily mission 20006 (a gift sent), which no client line counts
			from.FPoint += GiftPoint;
			to.Mails.Add(new Mail { Index = St.NextItem++, Type = GiftType, RewardId = 4, Amount = GiftPoint, ExpTime = Now + 7L * 24 * 3600 * 1000, From = from.Index.ToString() });
		}

		/// <summary>Gifts to every friend not yet given one today.</summary>
		[P(3013)]
		object SendGiftAll(Req r)
		{
			int before = r.A.FPoint, sentBefore = r.A.Count(Daily(71));
			foreach (var u in r.A.Friends.Select(Other).Where(u => u != null && !(r.A.GiftSent.TryGetValue(u.Index, out var d) && d == Today)))
				Gift(r.A, u);
			return Ok(new { fPoint = r.A.FPoint, sendCount = 0, fPointNow = r.A.FPoint - before, sendCountNow = r.A.Count(Daily(71)) - sentBefore });
		}

		/// <summary>Friends invited through the platform, with the time each may be invited again.</summary>
		[P(3004)]
		object InvitedList(Req r) => Ok(new { friend_list = r.A.Invited.Select(f => new { friendID = f.Key, delTime = f.Value }) });

		/// <summary>The friendship gifts received (getCount: taken today, of 50).</summary>
		[P(3005)]
		object GiftList(Req r)
		{
			var gifts = r.A.Mails.Where(m => m.Type == GiftType && m.ExpTime >= Now).ToList();
			return new
			{
				ret = 1, getCount = r.A.Count(Daily(72)),
				GetData = gifts.Select(m =>
				{
					var u = int.TryParse(m.From, out var i) ? Other(i) : null;
					return new { pIndex = m.Index, sender = u?.NickName ?? "", endTime = m.ExpTime, socialID = 0L, socialID2 = u?.Key ?? "", socialType = u?.SocialType ?? 0 };
				})
			};
		}

		/// <summary>Takes one gift (3006, by pIndex) or all (3012): their points, up to 50 gifts a day
		/// (ret 2 past it).</summary>
		[P(3006, 3012)]
		object TakeGift(Req r)
		{
			long p = r.Comm == 3012 ? 0 : r.L("pIndex");
			var gifts = r.A.Mails.Where(m => m.Type == GiftType && (p == 0 || m.Index == p)).ToList();
			if (gifts.Count == 0) return 0;
			int taken = 0;
			foreach (var m in gifts)
			{
				if (r.A.Count(Daily(72)) >= GiftMax) break;
				r.A.FPoint += m.Amount;
				r.A.Add(Daily(72), 1);
				r.A.Mails.Remove(m);
				taken++;
			}
			if (taken == 0) return 2;
			return Ok(new { fPoint = r.A.FPoint });
		}

		/// <summary>Finds players by nickname; with none given, recommends players who are not friends.</summary>
		[P(3007)]
		object FindPlayers(Req r)
		{
			string nick = r.S("nickname") == "0" ? "" : r.S("nickname");
			var found = St.Accounts.Where(u => u != r.A && !r.A.Friends.Contains(u.Index)
				&& (nick == "" || u.NickName.IndexOf(nick, StringComparison.OrdinalIgnoreCase) >= 0)).Take(20);
			return FriendList(r.A, found);
		}

		/// <summary>Asks to be friends (ret 2: already friends or asked).</summary>
		[P(3008)]
		object AskFriend(Req r)
		{
			var u = Other(r.I("fuserIndex"));
			if (u == null || u == r.A) return 0;
			if (u.Friends.Contains(r.A.Index) || u.Requests.Contains(r.A.Index)) return 2;
			if (r.A.Requests.Remove(u.Index)) { Befriend(r.A, u); return 1; }	// they had asked too
			u.Requests.Add(r.A.Index);
			return 1;
		}

		void Befriend(Account a, Account b)
		{
			if (!a.Friends.Contains(b.Index)) a.Friends.Add(b.Index);
			if (!b.Friends.Contains(a.Index)) b.Friends.Add(a.Index);
		}

		/// <summary>Accepts (type 1) or refuses (type 2) a friend request.</summary>
		[P(3009)]
		object AnswerFriend(Req r)
		{
			int from = r.I("fuserIndex");
			if (!r.A.Requests.Remove(from)) return 0;
			var u = Other(from);
			if (r.I("type") == 1 && u != null) Befriend(r.A, u);
			return Ok(new { gamefriendCount = r.A.Friends.Count });
		}

		[P(3010)]
		object RemoveFriend(Req r)
		{
			int f = r.I("fuserIndex");
			if (!r.A.Friends.Remove(f)) return 0;
			Other(f)?.Friends.Remove(r.A.Index);
			return Ok(new { gamefriendCount = r.A.Friends.Count });
		}

		/// <summary>Players asking to be friends.</summary>
		[P(3011)]
		object FriendRequests(Req r) => FriendList(r.A, r.A.Requests.Select(Other));

		/// <summary>Red dots: mail waiting, friend requests, gifts.</summary>
		[P(4011)]
		object MessageCount(Req r) => Ok(new
		{
			mailCount = r.A.Mails.Count(m => m.Type != GiftType), inviteCount = r.A.Requests.Count, fMessageCount = r.A.Mails.Count(m => m.Type == GiftType)
		});

		/// <summary>Takes a mail's reward (index = the mail): balances, gear or items (getID, getIndex,
		/// getCount), or as many gacha draws as the draw mails 1000-1002 hold. ret 2: no such mail.</summary>
		[P(4013)]
		object TakeMail(Req r)
		{
			var a = r.A;
			var m = a.Mails.FirstOrDefault(x => x.Index == r.L("index") && x.Type != GiftType);
			if (m == null) return 2;
			a.Mails.Remove(m);
			if (m.RewardId >= 1000 && m.RewardId <= 1002)
				return Ok(new { SC = a.Coins, bucks = a.Bucks, token = a.Token, gotcha = GachaData(a, Enumerable.Range(0, m.Amount).Select(_ => Draw(a, m.RewardId != 1000)).ToList()) });
			var g = Grant(a, m.RewardId, m.Amount);
			int getId = g?.Id ?? (m.RewardId >= 400 && m.RewardId < 900 ? m.RewardId : 0);
			return Ok(new { SC = a.Coins, bucks = a.Bucks, energy = a.Energy, energyTime = a.EnergyTime, token = a.Token, fPoint = a.FPoint, getID = getId, getIndex = g?.Index ?? 0, getCount = getId == 0 ? 0 : m.Amount });
		}
	}
}
