using UnityEngine;

namespace Client
{
    /// <summary>
    /// Places on the HUD for points of the world.
    /// </summary>
    public static class UiPositionConverter
    {
        /// <summary>
        /// The HUD root covers the screen from its centre in pixels: a world point's screen point
        /// less the screen's centre.
        /// </summary>
        public static Vector3 WorldToHudRootLocal(Vector3 position)
        {
            var screenPoint = Camera.main.WorldToScreenPoint(position);
            return new Vector3(screenPoint.x - Screen.width * 0.5f, screenPoint.y - Screen.height * 0.5f, 0f);
        }
    }
}
