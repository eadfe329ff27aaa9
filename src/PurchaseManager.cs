/*
 * Sets up Unity IAP with four consumable coin packs and two non-consumable ad removals, and passes
 * the results on to pages through two events. Start calls Initialize. The store then calls
 * OnInitialized, and only after that do purchases and restores work. A bought product goes to
 * ProcessPurchase, which raises the success event only when CommonObjectManager accepts its id.
 * Failures show a popup message and raise the failure event. A page subscribes on entry, and
 * RemovePurchase drops every subscriber.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class PurchaseManager : SingletonMonoBehaviour<PurchaseManager>, IStoreListener {
	private IStoreController _storeController;
	private IExtensionProvider _storeExtensionProvider;

	public event EventHandler OnPurchaseSuccessEvent;
	public event EventHandler OnPurchaseFailedEvent;

	void Start () {
		if (!IsInitialized ()) {
			InitializePurchasing ();
		}
	}

	void InitializePurchasing(){
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		builder.AddProduct (ConstantsManager.IAP_PRODUCT_ID.COINS900, ProductType.Consumable);
		builder.AddProduct (ConstantsManager.IAP_PRODUCT_ID.COINS5000, ProductType.Consumable);
		builder.AddProduct (ConstantsManager.IAP_PRODUCT_ID.COINS11000, ProductType.Consumable);
		builder.AddProduct (ConstantsManager.IAP_PRODUCT_ID.COINS24000, ProductType.Consumable);
		builder.AddProduct (ConstantsManager.IAP_PRODUCT_ID.REMOVEADS240, ProductType.NonConsumable);
		builder.AddProduct (ConstantsManager.IAP_PRODUCT_ID.REMOVEADS7000COINS, ProductType.NonConsumable);
		UnityPurchasing.Initialize (this, builder);
	}

	bool IsInitialized(){
		return _storeController != null && _storeExtensionProvider != null;
	}

	public void BuyProductID(string productId){
		// Until OnInitialized has run, a purchase shows a popup instead of starting.
		if (IsInitialized ()) {
			_storeController.InitiatePurchase (productId);
		} else {
			SingletonMonoBehaviour<PopupPanel>.Instance.Init (ConstantsManager.POPUP_Message.OnInitializeFailed);
		}
	}

	public void RestorePurchases(){
		if (!IsInitialized ()) {
			SingletonMonoBehaviour<PopupPanel>.Instance.Init (ConstantsManager.POPUP_Message.RestoreFailureNotInitialized);
			RaisePurchaseFailed ();
			return;
		}
		// Restoring works only on iOS and macOS, through the Apple extension. A false result
		// raises the failure event. A true result raises nothing here, because Unity IAP hands
		// restored transactions to ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			IAppleExtensions apple = _storeExtensionProvider.GetExtension<IAppleExtensions> ();
			apple.RestoreTransactions ((result) => {
				if (!result) {
					RaisePurchaseFailed ();
				}
			});
		} else {
			SingletonMonoBehaviour<PopupPanel>.Instance.Init (ConstantsManager.POPUP_Message.RestoreFailureNotSupported);
			RaisePurchaseFailed ();
		}
	}

	/*Drops the listeners of the page that is being left*/
	public void RemovePurchase(){
		// Setting the events to null inside the class removes all of their subscribers at once.
		OnPurchaseSuccessEvent = null;
		OnPurchaseFailedEvent = null;
	}

	void RaisePurchaseFailed(){
		if (OnPurchaseFailedEvent != null) {
			OnPurchaseFailedEvent (this, EventArgs.Empty);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions){
		_storeController = controller;
		_storeExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error){
		// A failed initialization is only logged. IsInitialized stays false, so later purchases
		// and restores show their popups.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){
		if (SingletonMonoBehaviour<CommonObjectManager>.Instance.CheckingForPurchaseID (e.purchasedProduct.definition.id)) {
			if (OnPurchaseSuccessEvent != null) {
				OnPurchaseSuccessEvent (this, EventArgs.Empty);
			}
		}
		// Complete is returned whether or not the id was accepted, which marks the transaction as
		// finished with the store.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason){
		SingletonMonoBehaviour<PopupPanel>.Instance.Init (ConstantsManager.POPUP_Message.OnPurchaseFailed);
		RaisePurchaseFailed ();
	}
}
