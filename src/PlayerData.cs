using Cyvazo;

namespace Client
{
    /// <summary>
    /// The player's saves as the app's start registered them with the service registry.
    /// </summary>
    public sealed class PlayerData
    {
        public static readonly PlayerData Instance = new PlayerData();

        public static Config Config => Service<Config>.Get();

        public PlayerSaves Data => Service<SaveService>.Get().playerSaves;

        /// <summary>
        /// The player's balance, kept by the saved money service.
        /// </summary>
        public int Coins
        {
            get => Service<SaveService>.Get().moneyService.amount;
            set => Service<SaveService>.Get().moneyService.amount = value;
        }
    }
}
