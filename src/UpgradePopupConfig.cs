using UnityEngine;

namespace Client {
    /// <summary>
    /// Holds the units level cap and the lowest level at which the popup may show.
    /// </summary>
    [CreateAssetMenu(fileName = "UpgradePopupConfig", menuName = "Configs/Player/UpgradePopupConfig", order = 51)]
    public sealed class UpgradePopupConfig : ScriptableObject {
        public int unitsMaxLevel;
        public int minLevelForShow;

        public bool IsUnitsMaxLevel(int level) {
            return false;
        }

        /// <summary>
        /// Takes a level id, to be weighed against minLevelForShow.
        /// </summary>
        public bool CanShow(int levelId) {
            return false;
        }
    }
}
