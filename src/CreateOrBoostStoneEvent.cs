namespace Client
{
    /// <summary>
    /// Set while a stone is to be boosted rather than created; a launch clears it.
    /// </summary>
    public static class CreateOrBoostStoneEvent
    {
        public static bool Boost;
    }
}
