// Stand-in for Unity IAP (UnityEngine.Purchasing): products and the store's answers.
namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult {
		Complete
	}

	public enum PurchaseFailureReason {
		PaymentDeclined,
		ProductUnavailable
	}

	public enum InitializationFailureReason {
	}

	public class ProductDefinition {
		public string id { get; private set; }

		internal ProductDefinition (string id) {
			this.id = id;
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
