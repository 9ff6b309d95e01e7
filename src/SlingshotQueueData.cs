namespace Client
{
    /// <summary>
    /// One side slot of the slingshot's queue: the projectile type it holds.
    /// </summary>
    public sealed class SlingshotQueueData
    {
        public BulletTypes Type;
    }
}
