// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic and Image (Unity is not on this machine): they draw nothing, only keep color, material, sprite and fill so they can be read back.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultGraphicMaterial;
        private Material _material;

        public static Material defaultGraphicMaterial =>
            _defaultGraphicMaterial ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };

        public Color color { get; set; } = Color.white;

        // Setting null goes back to the default UI material, as in Unity.
        public Material material
        {
            get => _material != null ? _material : defaultGraphicMaterial;
            set => _material = value;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Mathf.Clamp01(value);
        }
    }
}
