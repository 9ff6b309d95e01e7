using Cyvazo;

namespace Client
{
    /// <summary>
    /// The player's saves as the app's start registered them with the service registry.
    /// </summary>
    public sealed class PlayerData
    {
        public static readonly PlayerData Instance = new PlayerData();

        public PlayerSaves Data => Service<SaveService>.Get().playerSaves;
    }
}
