// Stand-in for Unity IAP's codeless purchase button (billing is not reached here): the store
// answers every purchase unpaid; only a test's own call may set it to pay.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public readonly string id;

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;

        internal Product(string id)
        {
            definition = new ProductDefinition(id);
        }
    }

    public class IAPButton : MonoBehaviour
    {
        /// <summary>
        /// False: the stand-in store declines. Nothing but a test sets it.
        /// </summary>
        public static bool storePays;

        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();

        public void PurchaseProduct()
        {
            if (!storePays)
            {
                Debug.Log("IAP: purchase of " + productId + " failed: unpaid");
                return;
            }
            Debug.Log("IAP: purchase of " + productId + " completed");
            onPurchaseComplete.Invoke(new Product(productId));
        }
    }
}
