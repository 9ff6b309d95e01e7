using UnityEngine;

namespace Client
{
    /// <summary>
    /// A tutorial text that is shown and hidden on the tutorial's events.
    /// </summary>
    public sealed class TextEventHandler : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
