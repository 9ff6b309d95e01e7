using UnityEngine;

namespace Client
{
    /// <summary>
    /// Spins the object about its forward axis, a number of full turns at a speed in turns per second.
    /// </summary>
    public sealed class SpinAnimationObject : MonoBehaviour
    {
        private float _degreesPerSecond;
        private float _degreesLeft;

        public void AnimateSpinEffect(float speed, int turns)
        {
            _degreesPerSecond = speed * 360f;
            _degreesLeft += turns * 360f;
        }

        private void Update()
        {
            if (_degreesLeft <= 0)
            {
                return;
            }

            var step = Mathf.Min(_degreesPerSecond * Time.deltaTime, _degreesLeft);
            _degreesLeft -= step;
            transform.localRotation *= Quaternion.Euler(0, 0, step);
        }
    }
}
