namespace Client.Components
{
    /// <summary>
    /// Asks to close the UI element on this entity.
    /// </summary>
    public struct Diactivate
    {
    }
}
