// Stand-in for Unity IAP's product types: the store's description of an in-app product and its receipt.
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
        public System.DateTime expireDate { get; internal set; }

        public bool hasReceipt => !string.IsNullOrEmpty(receipt);
    }
}
