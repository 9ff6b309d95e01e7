/*
 * Keeps every save section in one serialized object, read from and written to saves.dat through
 * SaveUtility. Load replaces any section left null with a fresh default, and the whole object when
 * SaveUtility yields null, so callers can use every field without null checks.
 */
using System;
using Cyvazo;

namespace Client
{
    [Serializable]
    public class SaveService
    {
        public MoneyService moneyService;
        public UpgradeSaves upgradeSaves;
        public LevelSaves levelSaves;
        public PlayerSaves playerSaves;
        public NetServiceSaves netServiceSaves;

        private const string FileName = "saves.dat";

        public static SaveService Load()
        {
            var saves = SaveUtility.Load<SaveService>(FileName) ?? new SaveService();
            saves.moneyService ??= new MoneyService();
            saves.upgradeSaves ??= new UpgradeSaves();
            saves.levelSaves ??= new LevelSaves();
            saves.playerSaves ??= new PlayerSaves();
            saves.netServiceSaves ??= new NetServiceSaves();
            return saves;
        }

        public void Save()
        {
            SaveUtility.Save(this, FileName);
        }

        /// <summary>
        /// Keeps levelIndex as the current level and writes the saves at once.
        /// </summary>
        public void SaveLevel(int levelIndex)
        {
            levelSaves.level = levelIndex;
            Save();
        }
    }
}
