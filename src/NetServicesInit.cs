/*
 * Starts the analytics and attribution services through a chain of callbacks. Once the MAX SDK
 * reports it is initialized, the script waits for the app tracking authorization result. One
 * second after that result, it starts Facebook, AppMetrica and GameAnalytics and applies the
 * result to Facebook, AppsFlyer and MAX. The object then destroys itself one second later, which
 * also stops any coroutine still running on it.
 */
using System.Collections;
using AppsFlyerSDK;
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The very low execution order puts this Start ahead of scripts with default order, so the SDK
    /// subscription is in place early.
    /// </summary>
    [DefaultExecutionOrder(-20000)]
    public sealed class NetServicesInit : MonoBehaviour
    {
        public AppMetrica appMetricaPrefab;
        public AppsFlyerObjectScript appsFlyerPrefab;
        public GameAnalytics gameAnalyticsPrefab;
        
        private void Start()
        {
            MaxSdkCallbacks.OnSdkInitializedEvent += sdkConfiguration =>
            {
                AppTrackingTransparency.OnAuthorizationRequestDone += AppsFlyerInit;
            };
        }

        private void AppsFlyerInit(bool? appTrackingStatus)
        {
            StartCoroutine(AppsFlyerInitProcess(appTrackingStatus));
        }

        private IEnumerator AppsFlyerInitProcess(bool? appTrackingStatus)
        {
            yield return new WaitForSeconds(1f);
            FbInit();
            AppMetricaInit();
            GameAnalyticsInit();
            // A null tracking result counts as false, so the services are told that tracking is
            // not allowed.
            SetAppTrackingStatus(appTrackingStatus.GetValueOrDefault());
            
            // The tracking coroutines wait at most a frame, so the one-second delay gives them
            // time to finish before the object is destroyed.
            Destroy(gameObject, 1f);
        }
        
        private void FbInit()
        {
            if (!FB.IsInitialized)
            {
                //  Initialize the Facebook SDK
                FB.Init();
            }
            else
            {
                //  Already initialized, signal an app activation App Event
                FB.ActivateApp();
            }
        }
        
        private void AppMetricaInit()
        {
            // Passing null as the parent places the AppMetrica instance at the scene root, so
            // destroying this object does not take it along.
            AppMetrica metrica = Instantiate(appMetricaPrefab, null);
            metrica.Init(ProgectConfig.APP_METRICA_KEY);
            metrica.SetTrackLocationEnabled(true);
        }
        
        private void GameAnalyticsInit()
        {
            var analytics = Instantiate(gameAnalyticsPrefab);
            analytics.Init();
        }

        private void SetAppTrackingStatus(bool appTrackingStatus)
        {
            StartCoroutine(FacebookSetTracking(appTrackingStatus));
            StartCoroutine(SetAppTrackingStatusProcess(appTrackingStatus));
        }
        
        private IEnumerator SetAppTrackingStatusProcess(bool appTrackingStatus)
        {
            AppsFlyerAdRevenue.start();
            // Without a prefab the SDK is only initialized here with the project keys; with a
            // prefab, the SDK is started only when tracking is allowed.
            if (appsFlyerPrefab == null)
            {
                AppsFlyer.initSDK(ProgectConfig.APPSFLYER_DEV_KEY, ProgectConfig.APP_ID);
            }
            else
            {
                var appsFlyerInstance = Instantiate(appsFlyerPrefab);
                yield return null; // Ждем один кадр чтобы Start() объекта отработал (установил AllowTracking)
                if (appTrackingStatus)
                {
                    appsFlyerInstance.startSDK();
                }
            }
            
            MaxSdk.SetHasUserConsent(true);
            MaxSdk.SetDoNotSell(false);
            MaxSdk.SetIsAgeRestrictedUser(false);
            MaxSdk.SetExtraParameter("fb_mixed_auth", "1");
        }

        private IEnumerator FacebookSetTracking(bool v)
        {
            yield return new WaitForEndOfFrame();
            FB.Mobile.SetAdvertiserTrackingEnabled(v);
            FB.Mobile.SetAdvertiserIDCollectionEnabled(v);
            FB.Mobile.SetAutoLogAppEventsEnabled(v);
        }
    }
}
