// Stand-in for Unity IAP (UnityEngine.Purchasing): the interfaces between the game and the store.
using System;

namespace UnityEngine.Purchasing {
	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController {
		void InitiatePurchase (string productId);
	}

	public interface IExtensionProvider {
		T GetExtension<T> () where T : IStoreExtension;
	}

	public interface IStoreExtension {
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions (Action<bool> callback);
	}

	public interface IPurchasingModule {
	}
}
