// Stand-in for AppLovin MAX (MaxSdk, MaxSdkBase, MaxSdkCallbacks): init fires its event on the next frame, as the native SDK answers later;
// once initialized a rewarded ad is always ready and showing it raises the reward (a test may set it not ready); interstitials have no fill.
using System;
using UnityEngine;

public abstract class MaxSdkBase
{
    public enum ConsentFlowUserGeography
    {
        Unknown,
        Gdpr,
        Other
    }

    public enum BannerPosition
    {
        BottomCenter
    }

    public class SdkConfiguration
    {
        public ConsentFlowUserGeography ConsentFlowUserGeography;
    }

    public struct Reward
    {
    }
}

public class MaxSdk : MaxSdkBase
{
    private static SdkConfiguration _configuration;
    private static ConsentFlowUserGeography _geography = ConsentFlowUserGeography.Other;
    private static bool _rewardedReady = true;
    private static bool _initializing;

    public static void SetUserGeographyForTest(ConsentFlowUserGeography geography)
    {
        _geography = geography;
    }

    public static void SetRewardedAdReadyForTest(bool ready)
    {
        _rewardedReady = ready;
    }

    // Drops an earlier run's initialization and subscribers (not the test answers); EngineLoop.Reset calls it.
    internal static void Reset()
    {
        _configuration = null;
        _initializing = false;
        MaxSdkCallbacks.Reset();
    }

    public static void InitializeSdk()
    {
        _initializing = true;
    }

    // EngineLoop.Step calls it at the start of each frame: an initialization asked for on an earlier frame is answered.
    internal static void Step()
    {
        if (!_initializing)
        {
            return;
        }
        _initializing = false;
        _configuration = new SdkConfiguration { ConsentFlowUserGeography = _geography };
        Debug.Log("[MaxSdk] initialized");
        MaxSdkCallbacks.RaiseSdkInitialized(_configuration);
    }

    public static bool IsInitialized()
    {
        return _configuration != null;
    }

    public static SdkConfiguration GetSdkConfiguration()
    {
        return _configuration;
    }

    // Consent, extra parameters and banners only reach the native SDK, which is not here.
    public static void SetHasUserConsent(bool hasUserConsent)
    {
    }

    public static void SetDoNotSell(bool doNotSell)
    {
    }

    public static void SetIsAgeRestrictedUser(bool isAgeRestrictedUser)
    {
    }

    public static void SetExtraParameter(string key, string value)
    {
    }

    public static bool IsRewardedAdReady(string adUnitId)
    {
        return _configuration != null && _rewardedReady;
    }

    public static void ShowRewardedAd(string adUnitId)
    {
        Debug.Log("[MaxSdk] ShowRewardedAd " + adUnitId + (IsRewardedAdReady(adUnitId) ? ": rewarded" : ": not loaded"));
        if (!IsRewardedAdReady(adUnitId))
        {
            return;
        }
        MaxSdkCallbacks.Rewarded.RaiseShow(adUnitId, new Reward());
    }

    public static bool IsInterstitialReady(string adUnitId)
    {
        return false;
    }

    public static void ShowInterstitial(string adUnitId)
    {
        Debug.Log("[MaxSdk] ShowInterstitial " + adUnitId + ": not loaded");
    }

    public static void CreateBanner(string adUnitId, BannerPosition position)
    {
        Debug.Log("[MaxSdk] CreateBanner " + adUnitId + " " + position);
    }

    public static void ShowBanner(string adUnitId)
    {
    }
}

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    internal static void Reset()
    {
        OnSdkInitializedEvent = null;
        Rewarded.Reset();
        Interstitial.Reset();
    }

    internal static void RaiseSdkInitialized(MaxSdkBase.SdkConfiguration configuration)
    {
        OnSdkInitializedEvent?.Invoke(configuration);
    }

    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.Reward> OnAdReceivedRewardEvent;

        internal static void Reset()
        {
            OnAdReceivedRewardEvent = null;
        }

        internal static void RaiseShow(string adUnitId, MaxSdkBase.Reward reward)
        {
            OnAdReceivedRewardEvent?.Invoke(adUnitId, reward);
        }
    }

    public static class Interstitial
    {
        public static event Action<string> OnAdDisplayedEvent, OnAdHiddenEvent;

        internal static void Reset()
        {
            OnAdDisplayedEvent = OnAdHiddenEvent = null;
        }
    }
}
