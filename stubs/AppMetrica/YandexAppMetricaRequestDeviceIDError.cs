// The AppMetrica plugin's device ID request errors, as its interface reports them.
public enum YandexAppMetricaRequestDeviceIDError
{
	/// <summary>
	/// UNKNOWN is explicitly zero, so it is this enum's default value.
	/// </summary>
	UNKNOWN = 0,
	NETWORK,
	INVALID_RESPONSE
}
