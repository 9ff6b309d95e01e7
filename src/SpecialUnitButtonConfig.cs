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
        /// Without the button, characters in the slingshot's queue become rocks.
        /// </summary>
        public bool HasSpecialUnitButton;
        /// <summary>
        /// Seconds the free click is offered before the button asks for an ad.
        /// </summary>
        public float waitClickTime;
        /// <summary>
        /// Levels to play since the first scored level before the ad offer opens: from
        /// levelsAndDelayByRv to levelsCountAndDelayByRv as delayBetweenRv goes from 0 to 1.
        /// </summary>
        public int levelsAndDelayByRv;
        public int levelsCountAndDelayByRv;
        public float delayBetweenRv;
        /// <summary>
        /// Resource name the analytics events give the special unit.
        /// </summary>
        public string purchase;

        /// <summary>
        /// Looks up the entry for a level; the returned Item is a value copy.
        /// </summary>
        public Item GetItemWithLevel(int levelId) {
            return System.Array.FindLast(list, c => c.level <= levelId);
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
