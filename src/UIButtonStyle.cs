using UnityEngine;
using UnityEngine.UI;


namespace Client
{
    /// <summary>
    /// Highest execution order, so Awake and other callbacks here run after other scripts without a
    /// later order.
    /// </summary>
    [DefaultExecutionOrder(int.MaxValue)]
    public class UIButtonStyle : MonoBehaviour
    {
        public Material              grayscaleMaterial;
        public MaskableGraphic[]     graphics;
        public bool                  autoFind;

        private void Awake()
        {
        }

        public void SetGrayscaleState()
        {
        }

        public void SetDefaultState()
        {
        }

        public void SetDefaultOrGrayState(bool v)
        {
        }

        public void SetMaterial(Material material)
        {
        }
    }
}
