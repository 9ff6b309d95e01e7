using System;
using System.Collections.Generic;

namespace Client
{
    /// <summary>
    /// Each field is an upgrade level, and a new instance starts them all at zero.
    /// </summary>
    [Serializable]
    public sealed class UpgradeSaves
    {
        public int unitsLevel;
        public int hpLevel;
        public int damageLevel;
        public StickmanTypes StickmanType;
        /// <summary>
        /// By upgrade id: the levels bought on the free and on the premium track, and the track the
        /// player chose last (Config.free or Config.premium).
        /// </summary>
        public Dictionary<int, int> freeLevels = new Dictionary<int, int>();
        public Dictionary<int, int> premiumLevels = new Dictionary<int, int>();
        public Dictionary<int, int> modes = new Dictionary<int, int>();
    }
}
