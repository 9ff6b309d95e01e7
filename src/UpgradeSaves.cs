using System;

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
    }
}
