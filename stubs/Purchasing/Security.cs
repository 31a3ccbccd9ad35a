// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security) and its obfuscated key classes: no keys, every receipt is refused.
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

		/// <summary>There are no store keys to check a receipt against, so none is valid.</summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("no store keys: the receipt cannot be validated");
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
