// Stand-in for Unity IAP (UnityEngine.Purchasing): the product types the code names. Billing answers unpaid.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class Product
    {
        public Product(string id) => definition = new ProductDefinition { id = id };
        public ProductDefinition definition { get; }
        public bool hasReceipt { get; set; }
    }

    public class ProductDefinition
    {
        public string id { get; set; }
    }
}
