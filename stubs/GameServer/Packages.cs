// The server stand-in: cash purchases and packages (8001-8008). No payment is taken here: a cash
// purchase is credited only with a receipt in the store stand-in's form (which it issues only when a
// test's own call lets a purchase succeed); an empty or other receipt is refused (ret 0). The package
// lists are answered.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>A store receipt in the store stand-in's form: Google Play purchase data for the product charged, whose order
		/// id is "TEST." and the transaction that the signature field carries.</summary>
		static bool StoreReceipt(Req r)
		{
			try
			{
				var data = JObject.Parse(r.S("receiptdata"));
				return Guid.TryParse(r.S("signdata"), out _) && (string)data["orderId"] == "TEST." + r.S("signdata") && (string)data["productId"] == r.S("chargeCode");
			}
			catch (Newtonsoft.Json.JsonException) { return false; }
		}

		/// <summary>Bucks or a membership bought with cash (8001; the store list's product): the bucks, or the days of
		/// membership added on.</summary>
		[P(8001)]
		object CashPurchase(Req r)
		{
			var a = r.A;
			var p = Products.FirstOrDefault(x => x.id == r.I("productID"));
			if (!StoreReceipt(r) || p.tab != 1 && p.tab != 10) return 0;
			if (p.tab == 1) { a.Bucks += p.get; a.ChargeCount++; }
			else { a.VipEnd = Math.Max(a.VipEnd, Now) + p.get * 86400000L; a.VipMax = p.get; }
			return Ok(new { bucks = a.Bucks, isMember = a.VipEnd > Now ? 1 : 0, memberEndTime = a.VipEnd, memberFreeEndTime = 0L, remainDay = VipDays(a), vipMax = a.VipMax });
		}

		static int VipDays(Account a) => a.VipEnd > Now ? (int)Math.Ceiling((a.VipEnd - Now) / 86400000.0) : 0;

		/// <summary>A special or package shop pack bought with cash (8004): the package's gear and bucks (an item pack's by mail).</summary>
		[P(8004)]
		object PackagePurchase(Req r)
		{
			var a = r.A;
			var p = Packages().FirstOrDefault(x => x.id == r.I("productID"));
			if (!StoreReceipt(r) || p.id == 0) return 0;
			a.Add(8800 + p.id, 1);
			if (r.S("chargeCode").EndsWith("itempack1") || r.S("chargeCode").EndsWith("itempack2"))	// an item pack goes to the inbox, as the client says
			{
				foreach (var (id, n) in new[] { (p.rod, 1), (p.line, 1), (901, p.bucks) }) SendMail(a, 1, id, n);
				return Ok(new { bucks = a.Bucks, add_bucks = 0, coin = a.Coins, add_coin = 0, energy = a.Energy, add_energy = 0 });
			}
			a.Bucks += p.bucks;
			var rod = AddGear(a, 0, p.rod);
			var line = AddGear(a, 1, p.line);
			return Ok(new { bucks = a.Bucks, add_bucks = p.bucks, coin = a.Coins, add_coin = 0, energy = a.Energy, add_energy = 0,
				rodID = p.rod, rodIndex = rod.Index, rodCount = 1, lineID = p.line, lineIndex = line.Index, lineCount = 1 });
		}

		/// <summary>A package's picture: an address elsewhere, which the engine stand-in answers with a blank picture.</summary>
		static string PackagePicture(int id) => "https://pictures.example.com/package/" + id + ".png";

		/// <summary>The day's special package offer: the first package.</summary>
		[P(8003)]
		object SpecialPackage(Req r) => Ok(new { pIndex = 1, price = 33000, URL = PackagePicture(1) });

		/// <summary>The package shop of the type asked (1 item, 2 gear, 3 level packs): packages whose contents are gear and bucks.</summary>
		[P(8008)]
		object PackageShop(Req r)
		{
			var packs = Packages();
			return Ok(new
			{
				resetTime = NextDay,
				package_list = packs.Select(p => new { pIndex = p.id, pType = r.I("type"), pURL = PackagePicture(p.id), price = r.I("type") == 2 ? 33000 : 11000, useLv = 5 * (p.id - 1) + 1, maxCount = 1, buyCount = r.A.Count(8800 + p.id) }),
				pItemList = packs.SelectMany(p => new[] { new { pIndex = p.id, pID = p.rod, pCount = 1 }, new { pIndex = p.id, pID = p.line, pCount = 1 }, new { pIndex = p.id, pID = 901, pCount = p.bucks } }),
				buyList = packs.Select(p => new { pIndex = p.id, buyCount = r.A.Count(8800 + p.id) })
			});
		}
	}
}
