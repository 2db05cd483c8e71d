/*
 * Offers a shared purchase object whose calls are all empty, so nothing is initialized, bought or
 * restored, and IsPurchasInited always returns false.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ThirdInnerSdk {
    public class PurchaseManager {
        private static readonly PurchaseManager _inst = new PurchaseManager();
        public static PurchaseManager inst => _inst;

        public void Init() { }
        public void OnActive() { }
        public void InitUnityPurchase(List<string> lstConsumableProduct, List<string> lstNonConsumableProduct) { }
        /// <summary>
        /// The product id itself is returned in place of a price.
        /// </summary>
        public string GetLocalizedPriceString(string productId) { return productId; }
        public void DoIapPurchase(string productId) { }
        public bool IsPurchasInited() { return false; }
        public void Restore() { }
    }
}
