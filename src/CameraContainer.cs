using UnityEngine;

namespace Client
{
    /// <summary>
    /// The camera the HUD is laid out for.
    /// </summary>
    public sealed class CameraContainer : MonoBehaviour
    {
        public Camera uiCamera;

        /// <summary>
        /// Canvas width per canvas height: a UI place given in canvas widths, times this and the
        /// canvas height, lands in canvas units.
        /// </summary>
        public float GetMultiplierUI()
        {
            return uiCamera.aspect;
        }
    }
}
