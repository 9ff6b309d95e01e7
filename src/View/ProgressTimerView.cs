using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// Runs from 0 to 1 over its duration, starting anew each time it is enabled.
    /// </summary>
    public sealed class ProgressTimerView : MonoBehaviour
    {
        public float duration;
        private float _time;

        public float progress => Mathf.Clamp01(_time / duration);

        private void OnEnable()
        {
            _time = 0;
        }

        private void Update()
        {
            _time += Time.deltaTime;
        }
    }
}
