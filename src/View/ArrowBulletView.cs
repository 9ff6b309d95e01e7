using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// A projectile waiting on the slingshot. _localPosOffset holds an offset from its place in r, g, b
    /// and how much of it applies in a, so tweening a pops it there.
    /// </summary>
    public sealed class ArrowBulletView : MonoBehaviour
    {
        public Color _localPosOffset;
        private Vector3 _localPosition;

        private void Awake()
        {
            _localPosition = transform.localPosition;
        }

        private void LateUpdate()
        {
            var offset = new Vector3(_localPosOffset.r, _localPosOffset.g, _localPosOffset.b);
            transform.localPosition = _localPosition + offset * _localPosOffset.a;
        }
    }
}
