// The AppMetrica plugin's interface, implemented by the AppMetrica stand-in.
using System;
using System.Collections.Generic;

[Serializable]
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);

public interface IYandexAppMetrica
{
	event ConfigUpdateHandler OnActivation;

	/// <summary>
	/// The ? marks the activation config as possibly absent, so check it before reading.
	/// </summary>
	YandexAppMetricaConfig? ActivationConfig { get; }

	void ActivateWithConfiguration(YandexAppMetricaConfig config);

	void ResumeSession();

	void PauseSession();

	void ReportEvent(string message);

	void ReportEvent(string message, Dictionary<string, object> parameters);

	void ReportEvent(string message, string json);

	void ReportError(string condition, string stackTrace);

	void ReportError(string groupIdentifier, string condition, string stackTrace);

	void ReportError(string groupIdentifier, string condition, Exception exception);

	void SetLocationTracking(bool enabled);

	void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates);

	string LibraryVersion { get; }

	int LibraryApiLevel { get; }

	void SetUserProfileID(string userProfileID);

	void ReportUserProfile(YandexAppMetricaUserProfile userProfile);

	void ReportRevenue(YandexAppMetricaRevenue revenue);

	void SetStatisticsSending(bool enabled);

	void SendEventsBuffer();

	/// <summary>
	/// The error argument is nullable, so the callback must handle both an ID result and an error
	/// result.
	/// </summary>
	void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action);

	void ReportReferralUrl (string referralUrl);

	void ReportAppOpen(string deeplink);

	void PutErrorEnvironmentValue(string key, string value);
}
