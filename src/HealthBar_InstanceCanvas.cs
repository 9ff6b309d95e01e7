/*
 * A health bar that clamps its fill to 0..1 before writing it to the image, and turns each frame
 * to match the main camera's rotation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client
{
    public sealed class HealthBar_InstanceCanvas : MonoBehaviour
    {
        [SerializeField]
        private Image barImage;
        private float _fillAmount;

        public float fillAmount
        {
            get { return _fillAmount; }
            set
            {
                _fillAmount = Mathf.Clamp01(value);
                barImage.fillAmount = _fillAmount;
            }
        }

        private Camera _camera;

        void Awake()
        {
            // Camera.main is read once here, so a later camera switch is not followed.
            _camera = Camera.main;
        }

        void LateUpdate()
        {
            transform.rotation = _camera.transform.rotation;
        }
    }
}
