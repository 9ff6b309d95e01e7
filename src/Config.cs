using Client.Systems;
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
        public Material playerTeamMaterial;
        public Vector3 arrowHitScale;
        public EnemyConfig enemy;
        public CharactersConfig characters;
        public UpgradeConfig upgrade;
        public LevelConfig level;
        public PlayerExperienceConfig playerExperience;
        public LevelGroupConfig levelGroupConfig;
        public UpgradePopupConfig upgradePopupConfig;
        public WavePointSharedConfig wavePointSharedConfig;
        public SpecialUnitButtonConfig specialUnitButtonConfig;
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
