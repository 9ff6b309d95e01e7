using System;

namespace Client
{
    [Serializable]
    public sealed class NetServiceSaves
    {
        /// <summary>
        /// Renaming this field loses its previously saved value under name-based serialization.
        /// </summary>
        public bool isGdrpFirstShow;
        /// <summary>
        /// The consent flow is on unless turned off; with it off, the ad SDK is set up without asking.
        /// </summary>
        public bool IsGdrpEnable = true;
    }
}
