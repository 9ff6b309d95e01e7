namespace Client.Components
{
    /// <summary>
    /// Asks to fill and open the level group popup.
    /// </summary>
    public struct UILevelGroupPopup
    {
    }
}
