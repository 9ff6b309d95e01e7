using System;

namespace Client
{
    /// <summary>
    /// Serializable so it is edited inline inside the Config asset.
    /// </summary>
    [Serializable]
    public class ArrowConfig
    {
        /// <summary>
        /// Distance an arrow flies per second; the raycast checks one period of it.
        /// </summary>
        public float stepLength;
    }
}
