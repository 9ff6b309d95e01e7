namespace Client
{
    /// <summary>
    /// Whether the slingshot may shoot projectiles of a type; only Available ones refill the queue.
    /// </summary>
    [System.Serializable]
    public sealed class SlingshotProjectileShootData
    {
        public BulletTypes Type;
        public SlingshotProjectileState State;
    }
}
