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
        /// With the consent flow off, the ad SDK is set up without asking.
        /// </summary>
        public bool IsGdrpEnable;
    }
}
