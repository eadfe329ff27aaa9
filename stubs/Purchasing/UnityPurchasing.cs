// Stand-in for Unity IAP (UnityEngine.Purchasing): the store; it initializes, declines every purchase and refuses to restore.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public static class UnityPurchasing {
		internal static bool approveNext;

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			List<Product> products = builder.products.ConvertAll (definition => new Product (definition));
			Engine.Later (() => {
				Store store = new Store (listener, products);
				listener.OnInitialized (store, store);
			});
		}

		// For tests only: the next purchase of a known product is paid and goes to ProcessPurchase, once; a reset of the engine forgets it.
		public static void ApproveNextPurchase () {
			approveNext = true;
		}
	}

	class Store : IStoreController, IExtensionProvider, IAppleExtensions {
		readonly IStoreListener listener;
		readonly List<Product> products;

		internal Store (IStoreListener listener, List<Product> products) {
			this.listener = listener;
			this.products = products;
		}

		public void InitiatePurchase (string productId) {
			Product product = products.Find (p => p.definition.id == productId);
			if (product == null) {
				Product unknown = new Product (new ProductDefinition (productId));
				Engine.Later (() => listener.OnPurchaseFailed (unknown, PurchaseFailureReason.ProductUnavailable));
				return;
			}
			if (UnityPurchasing.approveNext) {
				UnityPurchasing.approveNext = false;
				Engine.Later (() => listener.ProcessPurchase (new PurchaseEventArgs (product)));
				return;
			}
			Engine.Later (() => {
				Debug.Log ("[Store] purchase " + productId + " declined");
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			});
		}

		public T GetExtension<T> () where T : IStoreExtension {
			return this is T ? (T)(object)this : default(T);
		}

		public void RestoreTransactions (Action<bool> callback) {
			Engine.Later (() => callback (false));
		}
	}
}
