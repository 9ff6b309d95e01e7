namespace Client
{
    /// <summary>
    /// The projectiles a slingshot throws; stored by numeric value in saves.
    /// </summary>
    public enum BulletTypes
    {
        Boomerang,
        Rock,
        Character
    }
}
