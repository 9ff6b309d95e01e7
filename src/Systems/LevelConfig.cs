using System;

namespace Client.Systems
{
    [Serializable]
    public sealed class LevelConfig
    {
        /// <summary>
        /// This array may be empty in the asset, so check its length before indexing.
        /// </summary>
        public string[] levels;
        /// <summary>
        /// Coins a won level pays.
        /// </summary>
        public int reward;
    }
}
