// Stand-in for the Facebook Unity SDK: Init calls its callback, tracking flags go nowhere, Canvas.Pay always answers unpaid.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface IPayResult : IResult
    {
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            Debug.Log("[FB] Init");
            onInitComplete?.Invoke();
        }

        internal static void Reset() => IsInitialized = false;

        /// <summary>
        /// Only logged here; in the Facebook SDK this logs an app activation event to Facebook's
        /// analytics.
        /// </summary>
        public static void ActivateApp()
        {
            Debug.Log("[FB] ActivateApp");
        }

        public static class Mobile
        {
            /// <summary>
            /// All three settings are dropped here, while the Facebook SDK hands them to its native
            /// mobile SDK.
            /// </summary>
            public static void SetAdvertiserTrackingEnabled(bool enabled)
            {
            }

            public static void SetAdvertiserIDCollectionEnabled(bool enabled)
            {
            }

            public static void SetAutoLogAppEventsEnabled(bool enabled)
            {
            }
        }

        public static class Canvas
        {
            // No store on this machine: every payment is cancelled with an error, nothing is charged.
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, FacebookDelegate<IPayResult> callback = null)
            {
                Debug.Log($"[FB] Pay {product} x{quantity}: unpaid");
                callback?.Invoke(new PayResult("Payments are not available", product));
            }
        }

        private sealed class PayResult : IPayResult
        {
            public PayResult(string error, string product)
            {
                Error = error;
                RawResult = $"{{\"product\":\"{product}\",\"error_message\":\"{error}\"}}";
            }

            public string Error { get; }
            public bool Cancelled => true;
            public string RawResult { get; }
        }
    }
}

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();

        protected void HandleResult(IResult result)
        {
            Debug.Log("[FB] " + (result == null ? "Null Response"
                : !string.IsNullOrEmpty(result.Error) ? "Error Response: " + result.Error
                : result.Cancelled ? "Cancelled Response: " + result.RawResult
                : "Success Response: " + result.RawResult));
        }

        private void OnGUI()
        {
            GetGui();
        }
    }
}
