using UnityEngine;

namespace Client {
    /// <summary>
    /// An asset holding the upgrade popup's rules: the level from which the popup may show, the
    /// units level cap, and the upgrades, which can be looked up by id, by character type or by
    /// index.
    /// </summary>
    [CreateAssetMenu(fileName = "UpgradePopupConfig", menuName = "Configs/Player/UpgradePopupConfig", order = 51)]
    public sealed class UpgradePopupConfig : ScriptableObject {
        public int unitsMaxLevel;
        public int minLevelForShow;
        public UpgradeConfig[] upgrades;

        public bool IsUnitsMaxLevel(int level) {
            return level >= unitsMaxLevel;
        }

        public bool CanShow(int levelId) {
            return levelId >= minLevelForShow;
        }

        /// <summary>
        /// If no upgrade has this id, Array.Find returns the default value of UpgradeConfig.
        /// </summary>
        public UpgradeConfig ById(int upgradeId) {
            return System.Array.Find(upgrades, c => c.id == upgradeId);
        }

        /// <summary>
        /// Index in upgrades of the character type's upgrade, -1 if it has none.
        /// </summary>
        public int IndexByCharacterType(CharacterConfig.Type characterType) {
            return System.Array.FindIndex(upgrades, c => c.characterType == characterType);
        }

        public UpgradeConfig Get(int index) {
            // An index of -1 from IndexByCharacterType throws here, so check it first.
            return upgrades[index];
        }
    }
}
