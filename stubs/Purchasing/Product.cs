// Stand-in for Unity IAP (UnityEngine.Purchasing): products and the store's answers.
namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult {
		Complete,
		Pending
	}

	public enum PurchaseFailureReason {
		PaymentDeclined,
		ProductUnavailable
	}

	public enum InitializationFailureReason {
		PurchasingUnavailable
	}

	public class ProductDefinition {
		public string id { get; private set; }
		public ProductType type { get; private set; }

		internal ProductDefinition (string id, ProductType type) {
			this.id = id;
			this.type = type;
		}
	}

	public class Product {
		public ProductDefinition definition { get; private set; }

		internal Product (ProductDefinition definition) {
			this.definition = definition;
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs (Product purchasedProduct) {
			this.purchasedProduct = purchasedProduct;
		}
	}
}
