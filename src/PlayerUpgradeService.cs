using System;
using Cyvazo;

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
        /// The upgrade levels and their config come from the saves and the config the init scene
        /// registered.
        /// </summary>
        public PlayerUpgradeService(SceneData data)
        {
            _saves = Service<SaveService>.Get().upgradeSaves;
            _config = Service<Config>.Get().upgrade;
        }

        /// <summary>
        /// An unknown id throws instead of returning a zero cost that would make the upgrade free.
        /// </summary>
        public int GetCostWithId(int id)
        {
            switch (id)
            {
                case unitsId:
                    return _config.units.cost.Get(_saves.unitsLevel + 1);              
                case hpId:
                    return _config.hp.cost.Get(_saves.hpLevel + 1);              
                case damageId:
                    return _config.damage.cost.Get(_saves.damageLevel + 1);              
                default:
                    throw new Exception("GetCostWithId no relevant id");

            }
        }

        /// <summary>
        /// A flat bonus per level; the current upgrade level is not taken into account.
        /// </summary>
        public int GetHpAdd()
        {
            return _config.hp.multiplier;
        }

        public int GetDamageAdd()
        {
            return _config.damage.multipler;
        }

        /// <summary>
        /// Levels bought for the upgrade on the premium or on the free track.
        /// </summary>
        public int Level(int id, bool premium)
        {
            var levels = premium ? _saves.premiumLevels : _saves.freeLevels;
            return levels.TryGetValue(id, out var level) ? level : 0;
        }

        /// <summary>
        /// Cost of the level after the given one (levels bought so far) of the part of the upgrade its
        /// id names.
        /// </summary>
        public int price(UpgradeConfig config, int level = 0)
        {
            switch (config.id)
            {
                case unitsId:
                    return config.units.cost.Get(level + 1);
                case hpId:
                    return config.hp.cost.Get(level + 1);
                case damageId:
                    return config.damage.cost.Get(level + 1);
                default:
                    throw new Exception("price no relevant id");
            }
        }

        /// <summary>
        /// A non-zero mode is kept as the player's choice of track for the upgrade; count levels
        /// are added to the premium or the free track.
        /// </summary>
        public void UpdateUpgrade(int mode, int id, int count = 0, bool premium = false)
        {
            if (mode != 0)
            {
                _saves.modes[id] = mode;
            }

            var levels = premium ? _saves.premiumLevels : _saves.freeLevels;
            levels[id] = Level(id, premium) + count;
        }

        /// <summary>
        /// A level paid for with an ad raises the player's units, hp or damage level.
        /// </summary>
        public void ApplyUpgradeFree(UpgradeConfig config)
        {
            RaiseLevel(config.id);
        }

        public void ApplyUpgradePremium(UpgradeConfig config)
        {
            RaiseLevel(config.id);
        }

        void RaiseLevel(int id)
        {
            switch (id)
            {
                case unitsId:
                    _saves.unitsLevel++;
                    break;
                case hpId:
                    _saves.hpLevel++;
                    break;
                case damageId:
                    _saves.damageLevel++;
                    break;
                default:
                    throw new Exception("RaiseLevel no relevant id");
            }
        }
    }
}
