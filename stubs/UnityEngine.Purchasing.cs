// Stand-in for the engine's in-app purchasing (namespace UnityEngine.Purchasing): no app store is
// reached, and every product answers unpaid; only a test's own call to SetOwnedForTest owns one.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable }

    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
    }

    public class Product
    {
        internal string id;
        public bool hasReceipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(product => product.id == id);
        }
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
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            // The module argument is ignored, and every builder starts empty.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { id = id });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static HashSet<string> _owned = new HashSet<string>();

        public static void SetOwnedForTest(string id, bool owned)
        {
            if (owned) _owned.Add(id); else _owned.Remove(id);
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.all.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            foreach (Product product in builder.products.all)
            {
                product.hasReceipt = _owned.Contains(product.id);
            }
            // Both callbacks arrive before Initialize returns; the real service answers later and
            // asynchronously, once the store has replied.
            listener.OnInitialized(new Store { products = builder.products }, new Store());
        }

        class Store : IStoreController, IExtensionProvider
        {
            public ProductCollection products { get; set; }
        }
    }
}
