// Stand-in for the GameAnalytics SDK: Init marks it started; events are printed and kept in Events, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Undefined = 0,
        Source = 1,
        Sink = 2
    }

    public class GameAnalytics : MonoBehaviour
    {
        public static readonly List<string> Events = new List<string>();

        public static bool Initialized { get; private set; }

        public void Init()
        {
            Initialized = true;
            Debug.Log("[GameAnalytics] Init");
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            string line = $"ResourceEvent {flowType} {currency} {amount} {itemType} {itemId}";
            Events.Add(line);
            Debug.Log("[GameAnalytics] " + line);
        }
    }
}
