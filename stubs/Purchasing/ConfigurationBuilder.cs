// Stand-in for Unity IAP (UnityEngine.Purchasing): the module and the builder that lists the products to sell.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public class StandardPurchasingModule : IPurchasingModule {
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule ();

		StandardPurchasingModule () {
		}

		public static StandardPurchasingModule Instance () {
			return instance;
		}
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> products = new List<ProductDefinition> ();

		ConfigurationBuilder () {
		}

		public static ConfigurationBuilder Instance (IPurchasingModule first, params IPurchasingModule[] rest) {
			return new ConfigurationBuilder ();
		}

		/// <summary>
		/// The product type is dropped here; Unity IAP keeps it in the definition.
		/// </summary>
		public ConfigurationBuilder AddProduct (string id, ProductType type) {
			products.Add (new ProductDefinition (id));
			return this;
		}
	}
}
