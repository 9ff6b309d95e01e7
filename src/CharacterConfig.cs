using UnityEngine;

namespace Client
{
    /// <summary>
    /// CreateAssetMenu lets a separate character asset be created under Configs in the editor.
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/CharacterConfig")]
    public sealed class CharacterConfig : ScriptableObject
    {
        public bool useOverrideSlingshotRabberOffset;
        public Vector3 slingshotRabberOffset;
        /// <summary>
        /// Id of the upgrade (in UpgradePopupConfig) that raises this character.
        /// </summary>
        public int upgradeId;

        public enum Type
        {
            Knight,
            Warrior,
            Mage
        }
    }
}
