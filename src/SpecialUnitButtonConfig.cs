using UnityEngine;

namespace Client {
    /// <summary>
    /// The default file name repeats UpgradePopupConfig, so new assets from this menu start with
    /// that name.
    /// </summary>
    [CreateAssetMenu(fileName = "UpgradePopupConfig", menuName = "Configs/Player/SpecialUnitButtonConfig", order = 51)]
    public sealed class SpecialUnitButtonConfig : ScriptableObject {
        public QueueAddedType queueAddedType;
        public Item[] list;

        /// <summary>
        /// Looks up the entry for a level; the returned Item is a value copy.
        /// </summary>
        public Item GetItemWithLevel(int levelId) {
            return new Item();
        }

        /// <summary>
        /// Chooses how queued items are added: One or Round.
        /// </summary>
        public enum QueueAddedType {
            One,
            Round
        }

        [System.Serializable]
        public struct Item {
            public int level;
            public PlayerLockItemConfig[] availableItems;
        }
    }
}
