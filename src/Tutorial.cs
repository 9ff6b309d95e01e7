using UnityEngine;

namespace Client
{
    /// <summary>
    /// The scene's tutorial visuals, one group per tutorial.
    /// </summary>
    public sealed class Tutorial : MonoBehaviour
    {
        public enum ModulesState
        {
            Complete
        }

        public SpecialUnitButtonData SpecialUnitButton;

        /// <summary>
        /// The fingers and texts pointing at the special unit button, and its close visual.
        /// </summary>
        [System.Serializable]
        public struct SpecialUnitButtonData
        {
            public GameObject[] FingerEffectEventHandlers;
            public TextEventHandler[] TextEventHandlers;
            public GameObject CloseButtonVisual;
        }
    }
}
