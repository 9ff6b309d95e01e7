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

    /// <summary>
    /// The plugin reports its real version and API level; this stub gives a fixed string and 0.
    /// </summary>
    public string LibraryVersion => "stand-in";

    public int LibraryApiLevel => 0;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Init(string apiKey)
    {
        Instance = this;
        ActivationConfig = new YandexAppMetricaConfig(apiKey);
        Debug.Log("[AppMetrica] Activate " + apiKey);
    }

    // Location, sessions, errors, profiles, revenue and the rest only reach the native plugin, which is not here.
    public void SetTrackLocationEnabled(bool enabled)
    {
    }

    /// <summary>
    /// Empty here, while the plugin activates the library with this config; ActivationConfig is not
    /// set by it.
    /// </summary>
    public void ActivateWithConfiguration(YandexAppMetricaConfig config)
    {
    }

    public void ResumeSession()
    {
    }

    public void PauseSession()
    {
    }

    public void ReportError(string condition, string stackTrace)
    {
    }

    public void ReportError(string groupIdentifier, string condition, string stackTrace)
    {
    }

    public void ReportError(string groupIdentifier, string condition, Exception exception)
    {
    }

    public void SetLocationTracking(bool enabled)
    {
    }

    public void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates)
    {
    }

    public void SetUserProfileID(string userProfileID)
    {
    }

    public void ReportUserProfile(YandexAppMetricaUserProfile userProfile)
    {
    }

    public void ReportRevenue(YandexAppMetricaRevenue revenue)
    {
    }

    public void SetStatisticsSending(bool enabled)
    {
    }

    public void SendEventsBuffer()
    {
    }

    public void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action)
    {
    }

    public void ReportReferralUrl(string referralUrl)
    {
    }

    public void ReportAppOpen(string deeplink)
    {
    }

    public void PutErrorEnvironmentValue(string key, string value)
    {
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

    /// <summary>
    /// Unlike the plugin, which sends the event to AppMetrica, this stub only adds the line to
    /// ReportedEvents and logs it.
    /// </summary>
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

    public YandexAppMetricaConfig(string apiKey)
    {
        ApiKey = apiKey;
    }

    public struct Coordinates
    {
    }
}

public class YandexAppMetricaRevenue
{
}

public class YandexAppMetricaUserProfile
{
}
