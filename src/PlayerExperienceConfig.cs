using System.Collections.Generic;
using UnityEngine;

namespace Client {
    /// <summary>
    /// Asset is created from the Configs/Player menu; experiencePerLevel pairs each level with the
    /// experience it requires.
    /// </summary>
    [CreateAssetMenu(fileName = "PlayerExperienceConfig", menuName = "Configs/Player/PlayerExperienceConfig", order = 51)]
    public sealed class PlayerExperienceConfig : ScriptableObject {
        public PlayerLockItemConfig[] lockItems;
        public ExperiencePerLevelItem[] experiencePerLevel;
        public List<QueueSprite> QueueSprites;

        public int GetExperienceWithLevel(int level) {
            return System.Array.Find(experiencePerLevel, c => c.level == level).experience;
        }

        [System.Serializable]
        public struct ExperiencePerLevelItem {
            public int level;
            public int experience;
            /// <summary>
            /// The lock item reaching this level unlocks.
            /// </summary>
            public int pos;
        }

        /// <summary>
        /// The icon a slingshot queue slot shows for a projectile type.
        /// </summary>
        [System.Serializable]
        public sealed class QueueSprite {
            public BulletTypes QueueType;
            public Sprite Sprite;
        }
    }
}
