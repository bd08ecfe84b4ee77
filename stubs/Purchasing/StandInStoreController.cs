// Stand-in for Unity IAP's store (UnityEngine.Purchasing): the IStoreController/IExtensionProvider that
// UnityPurchasing.Initialize hands to the listener. Every purchase is answered unpaid (OnPurchaseFailed,
// PaymentDeclined); only a test's own call to CompletePurchase makes one pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandInStoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>The store of the latest UnityPurchasing.Initialize (null before).</summary>
        public static StandInStoreController Current;

        /// <summary>Product ids asked for through InitiatePurchase, in order.</summary>
        public readonly List<string> PurchaseRequests = new List<string>();

        public IStoreListener listener { get; }
        public ProductCollection products { get; }

        internal StandInStoreController(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            products = new ProductCollection(definitions);
        }

        public void InitiatePurchase(Product product)
        {
            PurchaseRequests.Add(product.definition.id);
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>Test hook only: the store reports a paid purchase of productId (a receipt, then ProcessPurchase).</summary>
        public static PurchaseProcessingResult CompletePurchase(string productId)
        {
            Product product = Current.products.WithID(productId);
            product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + System.Guid.NewGuid().ToString("N") + "\",\"Payload\":\"ThisIsFakeReceiptData\"}";
            return Current.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(System.Action<bool> callback)
        {
            callback(true);
        }
    }
}
