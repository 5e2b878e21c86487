// Stand-in for the engine's in-app purchase service: the shop's buy button asks it to purchase a
// product by its id. It takes no payment, so every purchase fails, the failure is printed and
// nothing is granted. Only a test sets a paid answer, for its own next call; a new scene starts it
// unpaid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SchoolProject.Tests")]

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        /// <summary>
        /// Whether the next purchase only is paid; only a test sets it, for its own call.
        /// </summary>
        internal static bool NextPaid { get; set; }

        /// <summary>
        /// Purchases the product; _onPurchaseComplete runs only when the purchase is complete.
        /// </summary>
        public static void Purchase(string _productId, Action _onPurchaseComplete)
        {
            bool paid = NextPaid;
            NextPaid = false;
            Console.WriteLine("Purchase of " + _productId + ": " + (paid ? "complete" : "failed, unpaid"));
            if (paid)
            {
                _onPurchaseComplete();
            }
        }

        internal static void Reset()
        {
            NextPaid = false;
        }
    }
}
