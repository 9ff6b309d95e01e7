// Stand-in for the AppsFlyer SDK and its AppsFlyerObjectScript/AppsFlyerAdRevenue: records that it was set up and started, sends nothing.
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static string DevKey { get; private set; }
        public static string AppId { get; private set; }
        public static bool IsStarted { get; private set; }

        public static void initSDK(string devKey, string appId)
        {
            DevKey = devKey;
            AppId = appId;
            Debug.Log("[AppsFlyer] initSDK " + appId);
        }

        public static void startSDK()
        {
            IsStarted = true;
            Debug.Log("[AppsFlyer] startSDK");
        }
    }
}

public class AppsFlyerObjectScript : MonoBehaviour
{
    public string devKey;
    public string appID;

    public void startSDK()
    {
        AppsFlyerSDK.AppsFlyer.initSDK(devKey, appID);
        AppsFlyerSDK.AppsFlyer.startSDK();
    }
}

public static class AppsFlyerAdRevenue
{
    public static bool IsStarted { get; private set; }

    public static void start()
    {
        IsStarted = true;
        Debug.Log("[AppsFlyerAdRevenue] start");
    }
}
