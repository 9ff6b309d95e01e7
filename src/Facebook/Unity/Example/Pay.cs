/*
 * A GUI panel that takes a product string from a text field and passes it to FB.Canvas.Pay, with
 * the result going to the inherited HandleResult.
 */
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct;

        protected override void GetGui()
        {
            GUILayout.Label("Product");
            payProduct = GUILayout.TextField(payProduct);
            if (GUILayout.Button("Call Pay"))
            {
                CallFBPay();
            }
        }

        private void CallFBPay()
        {
            FB.Canvas.Pay(payProduct, callback: HandleResult);
        }
    }
}
