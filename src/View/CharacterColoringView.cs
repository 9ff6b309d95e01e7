using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    /// <summary>
    /// Tints a character picture with the color of a lock item type, indexed by the type's value.
    /// </summary>
    public sealed class CharacterColoringView : MonoBehaviour
    {
        public Graphic graphic;
        public Color[] colors;

        public void ChangeColoringType(PlayerLockItemConfig.Type type)
        {
            graphic.color = colors[(int)type];
        }
    }
}
