// Stand-in for Unity IAP's store (UnityPurchasing with the platform's billing behind its controller and restore extension):
// it initialises the listener at once with the products the builder lists that the host has priced in Prices, and answers
// every purchase unpaid (OnPurchaseFailed) and restores nothing. Only a test's own call may set PayNextPurchases to make it
// pay; paid non-consumables and subscriptions are then owned and restored through ProcessPurchase; a subscription runs a month.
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

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController _controller, IExtensionProvider _extensions);
        void OnInitializeFailed(InitializationFailureReason _error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args);
        void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string _productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> _callback);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product _product)
        {
            purchasedProduct = _product;
        }

        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule _module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string _id, ProductType _type)
        {
            products.Add(new ProductDefinition(_id, _type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener _listener, ConfigurationBuilder _builder)
        {
            StandInStore store = new StandInStore(_listener, _builder);
            // OnInitialized is called before Initialize returns, and OnInitializeFailed is never
            // called, whereas Unity IAP initialises asynchronously once the store answers.
            _listener.OnInitialized(store, store);
        }
    }

    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        public static bool PayNextPurchases;

        private static readonly List<Product> owned = new List<Product>();

        private readonly IStoreListener listener;

        internal StandInStore(IStoreListener _listener, ConfigurationBuilder _builder)
        {
            listener = _listener;
            products = new ProductCollection();
            foreach (ProductDefinition definition in _builder.products)
            {
                string price;
                if (Prices.TryGetValue(definition.id, out price))
                {
                    // A product with no entry in Prices is left out. The title is the id and the
                    // currency is always EUR, where the real store supplies its own localized
                    // data.
                    products.byId[definition.id] = new Product(definition, new ProductMetadata(price, definition.id, "EUR"));
                }
            }
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string _productId)
        {
            Product product = products.WithID(_productId);
            // Every purchase is declined while PayNextPurchases is false, and so is a
            // non-consumable that is already owned, where the real store lets the user pay.
            if (product == null || !PayNextPurchases || (product.definition.type == ProductType.NonConsumable && owned.Contains(product)))
            {
                listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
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
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> _callback)
        {
            foreach (Product product in owned.ToArray())
            {
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            _callback(true);
        }

        public static void Reset()
        {
            Prices.Clear();
            PayNextPurchases = false;
            owned.Clear();
        }
    }
}
