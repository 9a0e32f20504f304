/*
 * Builds a purchase button from a prefab carrying Unity IAP's IAPButton. The product id and the
 * success and failure callbacks are held until Show, which runs the base button build and then
 * writes them onto that component.
 */
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace ZenmeVo
{
    public class IapButtonBuilder : ButtonBuilder
    {

        string productId;
        UnityAction<Product> onPurchaseComplete;
        UnityAction<Product, PurchaseFailureReason> onPurchaseFailed;

        public IapButtonBuilder() : base()
        {
            prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultIAPButton");
        }
        public IapButtonBuilder(UnityEngine.GameObject buttonPrefab) : base(buttonPrefab) { }


        public void SetProduct(string id)
        {
            productId = id;
        }

        public void SetOnPurchaseComplete( UnityAction<Product> action)
        {
            this.onPurchaseComplete = action;
        }
        public void SetOnPurchaseFailed(UnityAction<Product, PurchaseFailureReason> action)
        {
            this.onPurchaseFailed = action;
        }

        public override UnityEngine.GameObject Show()
        {
            base.Show();
            SetSound(null);
            // A prefab without an IAPButton is still shown, and the product and callbacks are then
            // ignored.
            IAPButton iAPButton = go.GetComponent<IAPButton>();
            if( iAPButton != null )
            {
                iAPButton.productId = productId;
                // Listeners are replaced only when a callback was set, so the prefab's own
                // listeners stay when none is given.
                if( onPurchaseComplete != null)
                {
                    iAPButton.onPurchaseComplete.RemoveAllListeners();
                    iAPButton.onPurchaseComplete.AddListener( onPurchaseComplete );
                }
                if (onPurchaseFailed != null)
                {
                    iAPButton.onPurchaseFailed.RemoveAllListeners();
                    iAPButton.onPurchaseFailed.AddListener(onPurchaseFailed);
                }
            }

            return go;
        }
    }
}
