namespace Client
{
    /// <summary>
    /// Which character the slingshot throws; each picks its prefab in Config.CharacterPrefabs.
    /// </summary>
    public enum StickmanTypes
    {
        DefaultStickman,
        UpgradedStickman,
        Ninja
    }
}
