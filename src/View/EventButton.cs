using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// A button whose clicks count only when they carry its event name.
    /// </summary>
    public class EventButton : MonoBehaviour
    {
        public string eventOnDown;
    }
}
