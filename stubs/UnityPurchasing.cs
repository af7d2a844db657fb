// Stands in for Unity IAP (UnityEngine.Purchasing), the app store's billing service. No store is
// reached, and every purchase is answered unpaid: only a test's own call can set it to pay.
using System;

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public static class Store
	{
		internal static bool pays;

		public static void InitiatePurchase(string productId, Action<PurchaseEventArgs> onPaid, Action<string> onFailed)
		{
			var product = new Product { definition = new ProductDefinition { id = productId } };
			if (pays)
				onPaid(new PurchaseEventArgs { purchasedProduct = product });
			else
				onFailed("the store answered unpaid");
		}
	}
}
