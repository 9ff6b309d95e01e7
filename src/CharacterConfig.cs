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
    }
}
