// Stand-in for the AppMetrica (Yandex) Unity plugin: activation is stored, events are printed and kept in ReportedEvents, nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppMetrica : MonoBehaviour, IYandexAppMetrica
{
    public static readonly List<string> ReportedEvents = new List<string>();

    public static AppMetrica Instance { get; private set; }

    public YandexAppMetricaConfig? ActivationConfig { get; private set; }

    public event ConfigUpdateHandler OnActivation;

    public string LibraryVersion => "stand-in";

    public int LibraryApiLevel => 0;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ActivateWithConfiguration(YandexAppMetricaConfig config)
    {
        ActivationConfig = config;
        OnActivation?.Invoke(config);
    }

    public void ResumeSession()
    {
    }

    public void PauseSession()
    {
    }

    public void ReportError(string condition, string stackTrace) => ReportError(null, condition, stackTrace);

    public void ReportError(string groupIdentifier, string condition, string stackTrace) => ReportEvent("error", $"{{\"group\":{ToJson(groupIdentifier)},\"condition\":{ToJson(condition)}}}");

    public void ReportError(string groupIdentifier, string condition, Exception exception) => ReportError(groupIdentifier, condition, exception?.ToString());

    public void SetLocationTracking(bool enabled) => SetTrackLocationEnabled(enabled);

    public void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates)
    {
        var config = ActivationConfig ?? new YandexAppMetricaConfig(null);
        config.Location = coordinates;
        ActivationConfig = config;
    }

    public void SetUserProfileID(string userProfileID) => ReportEvent("user_profile_id", $"{{\"id\":{ToJson(userProfileID)}}}");

    public void ReportUserProfile(YandexAppMetricaUserProfile userProfile) => ReportEvent("user_profile", userProfile.Attributes);

    public void ReportRevenue(YandexAppMetricaRevenue revenue) => ReportEvent("revenue", new Dictionary<string, object> { { "price", revenue.Price }, { "currency", revenue.Currency } });

    public void SetStatisticsSending(bool enabled)
    {
    }

    public void SendEventsBuffer()
    {
    }

    public void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action) => action(Environment.MachineName, null);

    public void ReportReferralUrl(string referralUrl) => ReportEvent("referral", $"{{\"url\":{ToJson(referralUrl)}}}");

    public void ReportAppOpen(string deeplink) => ReportEvent("app_open", $"{{\"deeplink\":{ToJson(deeplink)}}}");

    public void PutErrorEnvironmentValue(string key, string value)
    {
    }

    public void Init(string apiKey)
    {
        Instance = this;
        ActivationConfig = new YandexAppMetricaConfig(apiKey);
        Debug.Log("[AppMetrica] Activate " + apiKey);
    }

    public void SetTrackLocationEnabled(bool enabled)
    {
        var config = ActivationConfig ?? new YandexAppMetricaConfig(null);
        config.LocationTracking = enabled;
        ActivationConfig = config;
    }

    public void ReportEvent(string message)
    {
        ReportEvent(message, "{}");
    }

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        var pairs = (parameters ?? new Dictionary<string, object>()).Select(p => $"\"{p.Key}\":{ToJson(p.Value)}");
        ReportEvent(message, "{" + string.Join(",", pairs) + "}");
    }

    public void ReportEvent(string message, string json)
    {
        string line = message + " " + json;
        ReportedEvents.Add(line);
        Debug.Log("[AppMetrica] ReportEvent " + line);
    }

    private static string ToJson(object value)
    {
        return value switch
        {
            null => "null",
            bool b => b ? "true" : "false",
            string s => "\"" + s.Replace("\"", "\\\"") + "\"",
            System.IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
            _ => "\"" + value + "\""
        };
    }
}

public struct YandexAppMetricaConfig
{
    public string ApiKey;
    public bool? LocationTracking;
    public Coordinates? Location;

    public YandexAppMetricaConfig(string apiKey)
    {
        ApiKey = apiKey;
        LocationTracking = null;
        Location = null;
    }

    public struct Coordinates
    {
        public double Latitude;
        public double Longitude;
    }
}

public class YandexAppMetricaRevenue
{
    public readonly decimal Price;
    public readonly string Currency;

    public YandexAppMetricaRevenue(decimal price, string currency)
    {
        Price = price;
        Currency = currency;
    }
}

public class YandexAppMetricaUserProfile
{
    public readonly Dictionary<string, object> Attributes = new Dictionary<string, object>();
}
