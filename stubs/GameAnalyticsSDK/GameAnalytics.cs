// Stand-in for the GameAnalytics SDK: Init is logged; events are printed, not sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Sink = 2
    }

    public class GameAnalytics : MonoBehaviour
    {
        public void Init()
        {
            Debug.Log("[GameAnalytics] Init");
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log($"[GameAnalytics] ResourceEvent {flowType} {currency} {amount} {itemType} {itemId}");
        }
    }
}
