namespace Client.Components
{
    /// <summary>
    /// The slingshot holds a charged projectile.
    /// </summary>
    public struct Charged
    {
    }

    /// <summary>
    /// The slingshot reloads; with needCharge it stays uncharged until charged again.
    /// </summary>
    public struct Reload
    {
        public bool needCharge;
    }
}
