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
    }
}
