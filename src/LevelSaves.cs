using System;

namespace Client
{
    /// <summary>
    /// Serializable save record that holds only the player's level number.
    /// </summary>
    [Serializable]
    public sealed class LevelSaves
    {
        public int level;
    }
}
