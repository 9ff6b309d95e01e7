// Stand-in for AppLovin MAX (MaxSdk, MaxSdkBase, MaxSdkCallbacks): init fires its event; ads have no fill (not ready, no reward) unless a test says so.
using System;
using System.Collections.Generic;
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
        TopCenter,
        BottomCenter
    }

    public class SdkConfiguration
    {
        public bool IsSuccessfullyInitialized;
        public ConsentFlowUserGeography ConsentFlowUserGeography;
    }

    public struct Reward
    {
        public string Label;
        public int Amount;
    }
}

public class MaxSdk : MaxSdkBase
{
    private static SdkConfiguration _configuration;
    private static ConsentFlowUserGeography _geography = ConsentFlowUserGeography.Other;
    private static bool _rewardedReady;
    private static bool _interstitialReady;

    public static readonly Dictionary<string, string> ExtraParameters = new Dictionary<string, string>();
    public static readonly HashSet<string> ShownBanners = new HashSet<string>();
    public static bool HasUserConsent { get; private set; }
    public static bool DoNotSell { get; private set; }
    public static bool IsAgeRestrictedUser { get; private set; }

    public static void SetUserGeographyForTest(ConsentFlowUserGeography geography)
    {
        _geography = geography;
    }

    public static void SetRewardedAdReadyForTest(bool ready)
    {
        _rewardedReady = ready;
    }

    public static void SetInterstitialReadyForTest(bool ready)
    {
        _interstitialReady = ready;
    }

    // Drops an earlier run's initialization and subscribers (not the test answers); EngineLoop.Reset calls it.
    internal static void Reset()
    {
        _configuration = null;
        MaxSdkCallbacks.Reset();
    }

    public static void InitializeSdk()
    {
        _configuration = new SdkConfiguration { IsSuccessfullyInitialized = true, ConsentFlowUserGeography = _geography };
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

    public static void SetHasUserConsent(bool hasUserConsent)
    {
        HasUserConsent = hasUserConsent;
    }

    public static void SetDoNotSell(bool doNotSell)
    {
        DoNotSell = doNotSell;
    }

    public static void SetIsAgeRestrictedUser(bool isAgeRestrictedUser)
    {
        IsAgeRestrictedUser = isAgeRestrictedUser;
    }

    public static void SetExtraParameter(string key, string value)
    {
        ExtraParameters[key] = value;
    }

    public static void LoadRewardedAd(string adUnitId)
    {
        MaxSdkCallbacks.Rewarded.RaiseLoad(adUnitId, _rewardedReady);
    }

    public static bool IsRewardedAdReady(string adUnitId)
    {
        return _rewardedReady;
    }

    public static void ShowRewardedAd(string adUnitId)
    {
        Debug.Log("[MaxSdk] ShowRewardedAd " + adUnitId + (_rewardedReady ? ": rewarded" : ": not loaded"));
        if (!_rewardedReady)
        {
            return;
        }
        MaxSdkCallbacks.Rewarded.RaiseShow(adUnitId, new Reward { Label = "reward", Amount = 1 });
    }

    public static void LoadInterstitial(string adUnitId)
    {
        MaxSdkCallbacks.Interstitial.RaiseLoad(adUnitId, _interstitialReady);
    }

    public static bool IsInterstitialReady(string adUnitId)
    {
        return _interstitialReady;
    }

    public static void ShowInterstitial(string adUnitId)
    {
        Debug.Log("[MaxSdk] ShowInterstitial " + adUnitId + (_interstitialReady ? ": shown" : ": not loaded"));
        if (!_interstitialReady)
        {
            return;
        }
        MaxSdkCallbacks.Interstitial.RaiseShow(adUnitId);
    }

    public static void CreateBanner(string adUnitId, BannerPosition position)
    {
        Debug.Log("[MaxSdk] CreateBanner " + adUnitId + " " + position);
    }

    public static void ShowBanner(string adUnitId)
    {
        ShownBanners.Add(adUnitId);
    }

    public static void HideBanner(string adUnitId)
    {
        ShownBanners.Remove(adUnitId);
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
        public static event Action<string> OnAdLoadedEvent, OnAdLoadFailedEvent, OnAdDisplayedEvent, OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.Reward> OnAdReceivedRewardEvent;

        internal static void Reset()
        {
            OnAdLoadedEvent = OnAdLoadFailedEvent = OnAdDisplayedEvent = OnAdHiddenEvent = null;
            OnAdReceivedRewardEvent = null;
        }

        internal static void RaiseLoad(string adUnitId, bool loaded)
        {
            (loaded ? OnAdLoadedEvent : OnAdLoadFailedEvent)?.Invoke(adUnitId);
        }

        internal static void RaiseShow(string adUnitId, MaxSdkBase.Reward reward)
        {
            OnAdDisplayedEvent?.Invoke(adUnitId);
            OnAdReceivedRewardEvent?.Invoke(adUnitId, reward);
            OnAdHiddenEvent?.Invoke(adUnitId);
        }
    }

    public static class Interstitial
    {
        public static event Action<string> OnAdLoadedEvent, OnAdLoadFailedEvent, OnAdDisplayedEvent, OnAdHiddenEvent;

        internal static void Reset()
        {
            OnAdLoadedEvent = OnAdLoadFailedEvent = OnAdDisplayedEvent = OnAdHiddenEvent = null;
        }

        internal static void RaiseLoad(string adUnitId, bool loaded)
        {
            (loaded ? OnAdLoadedEvent : OnAdLoadFailedEvent)?.Invoke(adUnitId);
        }

        internal static void RaiseShow(string adUnitId)
        {
            OnAdDisplayedEvent?.Invoke(adUnitId);
            OnAdHiddenEvent?.Invoke(adUnitId);
        }
    }
}
