using UnityEngine;

namespace Client
{
    /// <summary>
    /// Keeps the focus point's local position from Awake so it can be put back.
    /// </summary>
    public sealed class FocusPointHolder : MonoBehaviour
    {
        public Transform focusPoint;
        private Vector3 _startLocalPosition;

        void Awake()
        {
            _startLocalPosition = focusPoint.localPosition;
        }

        public void ResetPosition()
        {
            focusPoint.localPosition = _startLocalPosition;
        }
    }
}
