/*
 * Switches a set of graphics between a grayscale material and their normal look. When autoFind is
 * set, Awake replaces the inspector list with every MaskableGraphic under this object, inactive
 * ones included.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Client
{
    [DefaultExecutionOrder(int.MaxValue)]
    public class UIButtonStyle : MonoBehaviour
    {
        public Material              grayscaleMaterial;
        public MaskableGraphic[]     graphics;
        public bool                  autoFind;

        private void Awake()
        {
            if (autoFind)
                graphics = GetComponentsInChildren<MaskableGraphic>(true);
        }

        public void SetGrayscaleState()
        {
            SetMaterial(grayscaleMaterial);
        }

        public void SetDefaultState()
        {
            // Setting a null material makes each graphic fall back to its default material.
            SetMaterial(null);
        }

        public void SetDefaultOrGrayState(bool v)
        {
            // True gives the normal look and false gives grayscale.
            if (v)
                SetDefaultState();
            else
                SetGrayscaleState();
        }

        public void SetMaterial(Material material)
        {
            foreach (var graphic in graphics)
                graphic.material = material;
        }
    }
}
