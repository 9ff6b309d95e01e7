using System;

namespace Client
{
    /// <summary>
    /// Serializable lets Unity's serializer include this object and its fields.
    /// </summary>
    [Serializable]
    public class SaveService
    {
        public MoneyService moneyService;
        public UpgradeSaves upgradeSaves;
        public LevelSaves levelSaves;
        public PlayerSaves playerSaves;
        public NetServiceSaves netServiceSaves;

        /// <summary>
        /// Static, so saves can be read before any instance exists.
        /// </summary>
        public static SaveService Load()
        {
            return null;
        }

        public void Save()
        {
        }
    }
}
