using UnityEngine;

namespace Client
{
    /// <summary>
    /// Where each HUD skin puts its elements, in canvas widths from the canvas centre.
    /// </summary>
    public static class UIStyle
    {
        /// <summary>
        /// The money counter's offset from the top-right corner, one entry per skin.
        /// </summary>
        public static Vector2[] topRightMoneyOffsets = { new Vector2(-0.15f, -0.06f) };

        public static Vector2 GetTopRightMoneyPosition(int skinType)
        {
            var corner = new Vector2(0.5f, 0.5f * Screen.height / Screen.width);
            return corner + topRightMoneyOffsets[skinType];
        }
    }
}
