// Moved from the game's files: the AppMetrica plugin's interface, implemented by the AppMetrica stand-in.
public enum YandexAppMetricaRequestDeviceIDError
{
	/// <summary>
	/// UNKNOWN is explicitly zero, so it is this enum's default value.
	/// </summary>
	UNKNOWN = 0,
	NETWORK,
	INVALID_RESPONSE
}
