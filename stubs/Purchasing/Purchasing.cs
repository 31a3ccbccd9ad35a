// Stand-in for Unity IAP (UnityEngine.Purchasing; no store here): the store answers unpaid, every purchase fails unless a test allows the next one,
// which it completes with a receipt of its own (recorded here; only the validator stand-in and the server stand-in accept that form).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IPurchasingModule { }

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
		public string isoCurrencyCode;
		public decimal localizedPrice;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
		public string receipt;
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID(string id) { return Array.Find(all, p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		internal static bool nextPurchaseSucceeds;
		internal static readonly System.Collections.Generic.HashSet<string> issuedReceipts = new System.Collections.Generic.HashSet<string>();

		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }

		/// <summary>Test-only: the next InitiatePurchase reaches ProcessPurchase instead of failing. Nothing else sets it.</summary>
		public static void TestMakeNextPurchaseSucceed() { nextPurchaseSucceeds = true; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>Without a store the metadata is that of Unity IAP's fake store.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product
			{
				definition = new ProductDefinition { id = id, type = type },
				metadata = new ProductMetadata { localizedPriceString = "$0.01", isoCurrencyCode = "USD", localizedPrice = 0.01m },
				availableToPurchase = true,
			});
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new LocalStore(listener, builder.products.ToArray());
			listener.OnInitialized(store, store);
		}
	}

	class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly ProductCollection collection;

		public LocalStore(IStoreListener listener, Product[] products)
		{
			this.listener = listener;
			collection = new ProductCollection { all = products };
		}

		public ProductCollection products { get { return collection; } }

		/// <summary>Answers on the next frame, as a store does: PaymentDeclined, or ProcessPurchase once after the test switch.</summary>
		public void InitiatePurchase(Product product)
		{
			bool paid = StandardPurchasingModule.nextPurchaseSucceeds;
			StandardPurchasingModule.nextPurchaseSucceeds = false;
			var behaviour = listener as MonoBehaviour;
			if (behaviour != null)
				behaviour.StartCoroutine(Answer(product, paid));
			else
				Deliver(product, paid);
		}

		IEnumerator Answer(Product product, bool paid)
		{
			yield return null;
			Deliver(product, paid);
		}

		void Deliver(Product product, bool paid)
		{
			if (!paid)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			// A Google Play receipt in Unity IAP's wrapper: the purchase data says the order is this stand-in's ("TEST." + the
			// transaction), and the signature field holds the transaction, since no store key signs it.
			string transactionId = Guid.NewGuid().ToString();
			string json = Newtonsoft.Json.JsonConvert.SerializeObject(new { orderId = "TEST." + transactionId, productId = product.definition.id, purchaseState = 0 });
			string payload = Newtonsoft.Json.JsonConvert.SerializeObject(new { json, signature = transactionId });
			product.receipt = Newtonsoft.Json.JsonConvert.SerializeObject(new { Store = "GooglePlay", TransactionID = transactionId, Payload = payload });
			lock (StandardPurchasingModule.issuedReceipts) StandardPurchasingModule.issuedReceipts.Add(product.receipt);
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

		/// <summary>Nothing was bought, so nothing is restored.</summary>
		public void RestoreTransactions(Action<bool> callback) { callback(true); }
	}
}
