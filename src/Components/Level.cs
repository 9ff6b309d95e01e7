namespace Client.Components
{
    public struct Level
    {
        public int value;
    }

    /// <summary>
    /// The level is being restarted.
    /// </summary>
    public struct Restart
    {
    }
}
