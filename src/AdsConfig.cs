using UnityEngine;

namespace Client
{
    [System.Serializable]
    public sealed class AdsConfig
    {
        public AppLovin applovin;
        public int interstitialCooldownInSeconds;
        public int minLevelForRewardedVideos;

        [System.Serializable]
        public struct AppLovin
        {
            public string sdkKey;
            /// <summary>
            /// Private but serialized, so they can be set in the inspector while code reaches them
            /// only through GetCurrentPlatform.
            /// </summary>
            [SerializeField] private Platform android;
            [SerializeField] private Platform ios;

            /// <summary>
            /// Unity does not serialize get-only properties, so these keys are not stored with the
            /// asset.
            /// </summary>
            public string interstitialKey { get; }
            public string rewardedKey { get; }

            public Platform GetCurrentPlatform()
            {
#if UNITY_IOS
                return ios;
#else
                return android;
#endif
            }

            /// <summary>
            /// Holds the ad unit keys for one platform; android and ios each have their own copy.
            /// </summary>
            [System.Serializable]
            public struct Platform
            {
                public string interstitialKey;
                public string rewardedKey;
                public string bannerKey;
            }
        }
    }
}
