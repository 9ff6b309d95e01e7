using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    /// <summary>
    /// Holds scene references for the in-game screen.
    /// </summary>
    public sealed class GameScreen : MonoBehaviour
    {
        public ProgressBar progressBar;
        /// <summary>
        /// The blur over the level and the continue button, shown when the level is won.
        /// </summary>
        public Image ViewportBlur;
        public Button ButtonContinue;
    }
}
