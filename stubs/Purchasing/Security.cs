// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security) and its obfuscated key classes: no store keys, so it accepts only
// a receipt that the store stand-in issued itself (once) and refuses every other.
using System;

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		/// <summary>A receipt the store stand-in issued (each once) gives its purchase; any other is refused.</summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			lock (StandardPurchasingModule.issuedReceipts)
				if (unityIAPReceipt == null || !StandardPurchasingModule.issuedReceipts.Remove(unityIAPReceipt))
					throw new IAPSecurityException("the receipt was not issued by the store");
			var r = Newtonsoft.Json.Linq.JObject.Parse(unityIAPReceipt);
			var data = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.Linq.JObject.Parse((string)r["Payload"])["json"].ToString());
			return new IPurchaseReceipt[] { new Receipt { productID = (string)data["productId"], purchaseDate = DateTime.UtcNow, transactionID = (string)r["TransactionID"] } };
		}

		class Receipt : IPurchaseReceipt
		{
			public string productID { get; set; }
			public DateTime purchaseDate { get; set; }
			public string transactionID { get; set; }
		}
	}

	public static class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public static class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}
}
