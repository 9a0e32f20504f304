// Stand-in for Unity's codeless in-app purchase (UnityEngine.Purchasing, UnityEngine.Purchasing.Security):
// the store lists the products of Resources/iap/catalogue.json and answers every purchase as failed
// (unpaid). Only a test's own call to IAPButton.IAPButtonStoreManager.ApprovePurchaseForTest lets
// one purchase succeed. Declares no other public names in the namespace (the game imports it next
// to UnityEngine.UI).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product() { }
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
    }

    /// <summary>One product of the catalogue file: {"id", "defaultDescription": {"Title"}, "googlePrice": {"value"}}.</summary>
    public class ProductCatalogItem
    {
        public string id;
        public Description defaultDescription = new Description();
        public Price googlePrice = new Price();

        public class Description { public string Title; }
        public class Price { public decimal value; }
    }

    /// <summary>The catalogue file: {"allProducts": [item, ...]}.</summary>
    public class ProductCatalog
    {
        public List<ProductCatalogItem> allProducts = new List<ProductCatalogItem>();

        public static ProductCatalog LoadDefaultCatalog()
        {
            var file = Resources.Load<TextAsset>("iap/catalogue");
            if (file == null) return new ProductCatalog();
            return JsonSerializer.Deserialize<ProductCatalog>(file.text, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>A purchase button: a click on the Button of its object buys productId and answers
    /// through onPurchaseComplete or onPurchaseFailed at once.</summary>
    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        // Hooked in Start, so the click runs after the listeners a builder adds right after instantiating.
        void Start()
        {
            var button = GetComponent<Button>();
            if (button != null) button.onClick.AddListener(Purchase);
        }

        void Purchase()
        {
            IAPButtonStoreManager.Instance.Buy(this);
        }

        /// <summary>The store: its catalogue, and the purchases a test approved.</summary>
        public class IAPButtonStoreManager
        {
            static IAPButtonStoreManager instance;
            readonly ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
            int approved;

            public static IAPButtonStoreManager Instance => instance ??= new IAPButtonStoreManager();

            /// <summary>Test only: the next purchase of a catalogue product succeeds (once per call).</summary>
            public static void ApprovePurchaseForTest()
            {
                Instance.approved++;
            }

            internal void Buy(IAPButton button)
            {
                var product = new Product();
                if (!catalog.allProducts.Exists(p => p.id == button.productId))
                {
                    button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (approved > 0)
                {
                    approved--;
                    button.onPurchaseComplete.Invoke(product);
                }
                else
                {
                    button.onPurchaseFailed.Invoke(product, PurchaseFailureReason.PurchasingUnavailable);
                }
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Imported by the game, nothing used.
    internal static class Unused { }
}
