namespace Client.Components
{
    /// <summary>
    /// A slingshot has shot this frame.
    /// </summary>
    public struct SlingshotShotEvent
    {
    }
}
