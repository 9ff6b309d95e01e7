using Client.Systems;
using Client.View;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// Root asset grouping the gameplay sub-configs. Its nested serializable classes are edited
    /// inline.
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/Config")]
    public sealed class Config : ScriptableObject
    {
        public int[] selfLayer;
        public LayerMask[] enemyMask;
        [Space]
        public PlayerControllType playerControllType;
        
        public LayerMask stoneMask;
        [Space]
        public CharacterView[] CharacterPrefabs;
        public GameObject StonePpefab;
        public GameObject Boomerang;
        [Space]
        public Material playerTeamMaterial;
        public Vector3 arrowHitScale;
        public ArrowConfig arrowConfig;
        public EnemyConfig enemy;
        public CharactersConfig characters;
        public UpgradeConfig upgrade;
        public LevelConfig level;
        /// <summary>
        /// Levels in a group; after the last one the next group starts.
        /// </summary>
        public int maxLevel;
        public PlayerExperienceConfig playerExperience;
        public LevelGroupConfig levelGroupConfig;
        public UpgradePopupConfig upgradePopupConfig;
        public WavePointSharedConfig wavePointSharedConfig;
        public SpecialUnitButtonConfig specialUnitButtonConfig;
        [Space]
        public CharacterConfig knightConfig;
        public CharacterConfig warriorConfig;
        public CharacterConfig mageConfig;
        /// <summary>
        /// Characters without a config of their own above take this one's upgrade.
        /// </summary>
        public CharacterConfig defaultKind;
        /// <summary>
        /// The upgrade popup's two tracks as PlayerUpgradeService.UpdateUpgrade keeps them; 0 means
        /// no choice, so neither may be 0.
        /// </summary>
        public int free = 1;
        public int premium = 2;
        /// <summary>
        /// Rewarded ads to watch for one upgrade level.
        /// </summary>
        public int upgradeLevelRvRatio = 1;
        /// <summary>
        /// Levels to play since the first scored level before the ad offers open: from
        /// levelsAndDelayByRv to levelsCountAndDelayByRv as delayBetweenRv goes from 0 to 1.
        /// </summary>
        public int levelsAndDelayByRv;
        public int levelsCountAndDelayByRv;
        public float delayBetweenRv;
        [Space]
        public AdsConfig adsConfig;
    }

    [System.Serializable]
    public enum PlayerControllType
    {
        /// <summary>
        /// Unity stores enums by their numeric value, so reordering A and B changes the meaning of
        /// existing assets.
        /// </summary>
        A, 
        B
    }
}
