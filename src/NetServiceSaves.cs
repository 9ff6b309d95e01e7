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
    }
}
