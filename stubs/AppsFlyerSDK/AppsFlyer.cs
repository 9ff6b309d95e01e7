// Stand-in for the AppsFlyer SDK and its AppsFlyerObjectScript/AppsFlyerAdRevenue: logs that it was set up and started, sends nothing.
using UnityEngine;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static void initSDK(string devKey, string appId)
        {
            Debug.Log("[AppsFlyer] initSDK " + appId);
        }

        public static void startSDK()
        {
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
    public static void start()
    {
        Debug.Log("[AppsFlyerAdRevenue] start");
    }
}
