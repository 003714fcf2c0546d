// Stand-in for Unity IAP's product types: the store's description of an in-app product and its receipt, the store's
// products by id, and the subscription a receipt describes.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public ProductDefinition(string _id, ProductType _type = ProductType.Consumable)
        {
            id = _id;
            type = _type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string _priceString, string _title, string _currencyCode)
        {
            localizedPriceString = _priceString;
            localizedTitle = _title;
            isoCurrencyCode = _currencyCode;
        }

        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string isoCurrencyCode { get; }
    }

    public class Product
    {
        public Product(ProductDefinition _definition, ProductMetadata _metadata)
        {
            definition = _definition;
            metadata = _metadata;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
        internal System.DateTime expireDate { get; set; }

        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }

    public class ProductCollection
    {
        internal readonly System.Collections.Generic.Dictionary<string, Product> byId = new System.Collections.Generic.Dictionary<string, Product>();

        public Product WithID(string _id)
        {
            Product product;
            byId.TryGetValue(_id, out product);
            return product;
        }
    }

    public class SubscriptionManager
    {
        private readonly Product product;

        public SubscriptionManager(Product _product, string _introJson)
        {
            product = _product;
        }

        /// <summary>
        /// Reads the expiry that StandInStore set when it sold the subscription and ignores the
        /// intro JSON, where Unity IAP's SubscriptionManager parses the product's receipt.
        /// </summary>
        public SubscriptionInfo getSubscriptionInfo()
        {
            return new SubscriptionInfo(product.expireDate);
        }
    }

    public class SubscriptionInfo
    {
        private readonly System.DateTime expireDate;

        internal SubscriptionInfo(System.DateTime _expireDate)
        {
            expireDate = _expireDate;
        }

        public System.DateTime getExpireDate()
        {
            return expireDate;
        }
    }
}
