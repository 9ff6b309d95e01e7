namespace Client.Components
{
    /// <summary>
    /// Asks GdrpSystem to decide whether the consent screen is needed.
    /// </summary>
    public struct GdrpCheckShowCmd
    {
    }

    public struct GdrpScreenShowCmd
    {
    }

    /// <summary>
    /// Consent is settled (or not needed), so the ad SDK may be set up.
    /// </summary>
    public struct GdrpScreenInitCmd
    {
    }

    /// <summary>
    /// The consent screen is open and waits for its accept button.
    /// </summary>
    public struct GdrpScreen
    {
    }
}
