using System;
using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// The game's ads over AppLovin MAX: rewarded videos, interstitials and the consent flow.
    /// </summary>
    public sealed class AppLovin
    {
        /// <summary>
        /// Called once for the next reward of ShowRewarded, then cleared.
        /// </summary>
        public Action<string, MaxSdkBase.Reward> RewardedAdVideoCallback;
        public MaxSdkBase.ConsentFlowUserGeography PrivacyPolicyFlowEnableStatus;

        private readonly AdsConfig.AppLovin.Platform _keys;
        private readonly List<Action> _successHandlers = new List<Action>();
        private int _finishedCount;

        public AppLovin(AdsConfig config)
        {
            _keys = config.applovin.GetCurrentPlatform();
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewarded;
            MaxSdkCallbacks.Interstitial.OnAdDisplayedEvent += adUnitId => isInterstitiallyActive = true;
            MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += OnInterstitialHidden;
        }

        public bool RewardedAdVideoLoaded => MaxSdk.IsRewardedAdReady(_keys.rewardedKey);

        /// <summary>
        /// An interstitial is on screen.
        /// </summary>
        public bool isInterstitiallyActive { get; private set; }

        /// <summary>
        /// MAX found the player under GDPR when it was initialized.
        /// </summary>
        public bool GdprUserConsentRequired =>
            MaxSdk.GetSdkConfiguration()?.ConsentFlowUserGeography == MaxSdkBase.ConsentFlowUserGeography.Gdpr;

        public void ShowRewarded()
        {
            MaxSdk.ShowRewardedAd(_keys.rewardedKey);
        }

        /// <summary>
        /// The handler runs once, when the next requested ad has been watched.
        /// </summary>
        public void AddOnSuccessHandler(Action handler)
        {
            _successHandlers.Add(handler);
        }

        /// <summary>
        /// Shows a rewarded video; without one, an interstitial if orInterstitial is set. With no
        /// ad to show the waiting handlers are dropped.
        /// </summary>
        public void RequestRewardedInterstitial(bool orInterstitial = false)
        {
            if (RewardedAdVideoLoaded)
            {
                ShowRewarded();
            }
            else if (orInterstitial && MaxSdk.IsInterstitialReady(_keys.interstitialKey))
            {
                MaxSdk.ShowInterstitial(_keys.interstitialKey);
            }
            else
            {
                _successHandlers.Clear();
            }
        }

        /// <summary>
        /// Counts a watched ad; true on every ratio-th one.
        /// </summary>
        public bool canFinish(int ratio)
        {
            _finishedCount++;
            if (_finishedCount < ratio)
            {
                return false;
            }

            _finishedCount = 0;
            return true;
        }

        /// <summary>
        /// The player went through the consent screen: consent is given where the flow is enabled.
        /// </summary>
        public void PrivacyPolicyFlowStart()
        {
            MaxSdk.SetHasUserConsent(PrivacyPolicyFlowEnableStatus == MaxSdkBase.ConsentFlowUserGeography.Gdpr);
        }

        private void OnRewarded(string adUnitId, MaxSdkBase.Reward reward)
        {
            var callback = RewardedAdVideoCallback;
            RewardedAdVideoCallback = null;
            callback?.Invoke(adUnitId, reward);
            RunSuccessHandlers();
        }

        private void OnInterstitialHidden(string adUnitId)
        {
            isInterstitiallyActive = false;
            RunSuccessHandlers();
        }

        private void RunSuccessHandlers()
        {
            var handlers = _successHandlers.ToArray();
            _successHandlers.Clear();
            foreach (var handler in handlers)
            {
                handler();
            }
        }
    }
}
