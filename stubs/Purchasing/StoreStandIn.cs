// Stand-in for Unity IAP's store (UnityPurchasing with the platform's billing behind it): it knows the products the shop
// registers that the host has priced in Prices, and answers every purchase unpaid and restores nothing. Only a test's
// own call may set PayNextPurchases to make it pay; paid non-consumables and subscriptions are then owned and restored.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public static class StoreStandIn
    {
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        public static bool PayNextPurchases;

        private static readonly Dictionary<string, Product> products = new Dictionary<string, Product>();
        private static readonly List<Product> owned = new List<Product>();

        public static void Register(string _productId, ProductType _type)
        {
            string price;
            if (Prices.TryGetValue(_productId, out price))
            {
                products[_productId] = new Product(new ProductDefinition(_productId, _type), new ProductMetadata(price, _productId, "EUR"));
            }
        }

        public static Product GetProduct(string _productId)
        {
            Product product;
            products.TryGetValue(_productId, out product);
            return product;
        }

        public static void Purchase(string _productId, Action<Product> _onPaid, Action _onFailed)
        {
            Product product = GetProduct(_productId);
            if (product == null || !PayNextPurchases || (product.definition.type == ProductType.NonConsumable && owned.Contains(product)))
            {
                _onFailed();
                return;
            }
            product.transactionID = "GPA." + Guid.NewGuid().ToString("N");
            product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + product.transactionID + "\"}";
            if (product.definition.type != ProductType.Consumable && !owned.Contains(product))
            {
                owned.Add(product);
            }
            if (product.definition.type == ProductType.Subscription)
            {
                product.expireDate = DateTime.UtcNow.AddMonths(1);
            }
            _onPaid(product);
        }

        public static void Restore(Action<Product> _onRestored)
        {
            foreach (Product product in owned.ToArray())
            {
                _onRestored(product);
            }
        }

        public static void Reset()
        {
            Prices.Clear();
            PayNextPurchases = false;
            products.Clear();
            owned.Clear();
        }
    }
}
