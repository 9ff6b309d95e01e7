using System;

namespace Client {
    public sealed class PlayerUpgradeService
    {
        UpgradeSaves _saves;
        UpgradeConfig _config;
        
        /// <summary>
        /// These are the only ids GetCostWithId accepts.
        /// </summary>
        public const int unitsId = 0;
        public const int hpId = 1;   
        public const int damageId = 2;

        /// <summary>
        /// An unknown id throws instead of returning a zero cost that would make the upgrade free.
        /// </summary>
        public int GetCostWithId(int id)
        {
            switch (id)
            {
                case unitsId:
                    return _config.unitsCost;              
                case hpId:
                    return _config.hpCost;              
                case damageId:
                    return _config.damageCost;              
                default:
                    throw new Exception("GetCostWithId no relevant id");

            }
        }

        /// <summary>
        /// A flat bonus per level; the current upgrade level is not taken into account.
        /// </summary>
        public int GetHpAdd()
        {
            return _config.hpPerLvl;
        }

        public int GetDamageAdd()
        {
            return _config.damagePerLvl;
        }
    }
}
