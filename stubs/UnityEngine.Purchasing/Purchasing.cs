// Stand-in for Unity IAP (UnityEngine.Purchasing): the product types the code names. Billing answers unpaid and prints what it is asked to sell.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Subscription
    }

    public class Product
    {
        public Product(string id) => definition = new ProductDefinition { id = id };
        public ProductDefinition definition { get; }
        public string transactionID { get; } = Guid.NewGuid().ToString("N");
    }

    public class ProductDefinition
    {
        public string id { get; set; }
    }

    /// <summary>
    /// The store. Billing answers unpaid: a purchase fails and a restore brings nothing, unless a
    /// test sets PurchasesSucceed; products bought then are what a restore brings back.
    /// </summary>
    public static class Store
    {
        public static bool PurchasesSucceed;
        private static readonly List<Product> Owned = new List<Product>();

        static Store() => PlayerLoop.Resetting += () =>
        {
            PurchasesSucceed = false;
            Owned.Clear();
        };

        public static void Purchase(string productId, Action<bool, Product> onCompleted)
        {
            var product = new Product(productId);
            Debug.Log($"[Store] Purchase {productId}: {(PurchasesSucceed ? "paid" : "unpaid")}");
            if (PurchasesSucceed) Owned.Add(product);
            onCompleted(PurchasesSucceed, product);
        }

        public static void RestorePurchases(Action<List<Product>> onRestored) => onRestored(new List<Product>(Owned));
    }
}
