/*
 * Serialized settings for one upgrade: its level cap, the character type it applies to, and the
 * cost tables for unit, health and damage upgrades.
 */
using UnityEngine;

namespace Client
{
    [System.Serializable]
    public class UpgradeConfig
    {
        /// <summary>
        /// One of PlayerUpgradeService's unitsId, hpId and damageId.
        /// </summary>
        public int id;
        public int maxLevel;
        public CharacterConfig.Type characterType;
        public Units units;
        public Hp hp;
        public Damage damage;

        [System.Serializable]
        public struct Cost
        {
            public int costLevel1;
            public int costLevel2;
            public int costLevel3;
            public int costAddLevel4_9;
            public int costAddLevel10_Infinity;

            /// <summary>
            /// Levels up to 1, including 0 and below, cost costLevel1, and level 2 costs
            /// costLevel2. From level 3 the price grows by costAddLevel4_9 per level up to 9, then
            /// by costAddLevel10_Infinity. With costLevel3 100 and adds of 10 and 20, level 5 costs
            /// 120 and level 11 costs 100+60+40 = 200.
            /// </summary>
            public int Get(int level)
            {
                if (level <= 1) return costLevel1;
                if (level == 2) return costLevel2;
                if (level <= 9) return costLevel3 + (level - 3) * costAddLevel4_9;
                return costLevel3 + 6 * costAddLevel4_9 + (level - 9) * costAddLevel10_Infinity;
            }
        }

        [System.Serializable]
        public struct Damage
        {
            public Cost cost;
            public int multipler;
        }

        [System.Serializable]
        public struct Hp
        {
            public Cost cost;
            public int multiplier;
        }

        [System.Serializable]
        public struct Units
        {
            public Cost cost;
        }
    }
}
