// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service, and one empty type of Unity Ads
// (UnityEngine.Advertisements). No store can be reached here: a tap on an IAP button asks the store, which answers
// unpaid, unless a test's own call to IAPButton.Pay lets the next purchase of that product through.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public class Product
    {
    }

    public class IAPButton : MonoBehaviour
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();

        public static void Pay(string productId)
        {
            paid.Add(productId);
        }

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(PurchaseProduct);
        }

        void PurchaseProduct()
        {
            if (paid.Remove(productId))
            {
                onPurchaseComplete.Invoke(new Product());
            }
            else
            {
                Debug.Log("Purchase of " + productId + " failed: the store answered unpaid");
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
