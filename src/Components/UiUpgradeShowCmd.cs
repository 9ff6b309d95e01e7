namespace Client.Components
{
    /// <summary>
    /// Asks to open the upgrade popup.
    /// </summary>
    public struct UiUpgradeShowCmd
    {
    }
}
