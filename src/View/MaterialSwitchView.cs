using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    public sealed class MaterialSwitchView : MonoBehaviour
    {
        public Graphic graphic;
        public Material activeMaterial;

        /// <summary>
        /// Inactive returns the graphic to the default UI material.
        /// </summary>
        public void ChangeActive(bool active)
        {
            graphic.material = active ? activeMaterial : null;
        }
    }
}
