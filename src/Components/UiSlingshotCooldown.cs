using UnityEngine.UI;

namespace Client.Components
{
    /// <summary>
    /// The reload bar; Value is the highest progress shown so far.
    /// </summary>
    public struct UiSlingshotCooldown
    {
        public Slider ProgressBar;
        public float Value;
    }
}
