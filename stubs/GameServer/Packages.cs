// The server stand-in: cash purchases and packages (8001-8008). No payment is taken here: a cash
// purchase needs a store receipt, which only the store could give, and the store stand-in gives
// none, so each one is refused (ret 0). The package lists are answered.
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Bucks, memberships and packages bought with cash (8001 one store, 8002 another,
		/// 8004 the special package, 8005-8007 the package shop): refused, no receipt can be checked.</summary>
		[P(8001, 8002, 8004, 8005, 8006, 8007)]
		object CashPurchase(Req r) => new { ret = 0, message = "no payment is taken: the receipt cannot be checked" };

		/// <summary>The day's special package offer (its picture is a local name, not a download).</summary>
		[P(8003)]
		object SpecialPackage(Req r) => Ok(new { pIndex = 1, price = 33000, URL = "" });

		/// <summary>The package shop: level packages whose contents are gear and bucks.</summary>
		[P(8008)]
		object PackageShop(Req r)
		{
			var packs = Packages();
			return Ok(new
			{
				resetTime = NextDay,
				package_list = packs.Select(p => new { pIndex = p.id, pType = 1, pURL = "", price = 1100 * p.id, useLv = 5 * (p.id - 1) + 1, maxCount = 1, buyCount = r.A.Count(8800 + p.id) }),
				pItemList = packs.SelectMany(p => new[] { new { pIndex = p.id, pID = p.rod, pCount = 1 }, new { pIndex = p.id, pID = p.line, pCount = 1 }, new { pIndex = p.id, pID = 901, pCount = p.bucks } }),
				buyList = packs.Select(p => new { pIndex = p.id, buyCount = r.A.Count(8800 + p.id) })
			});
		}
	}
}
