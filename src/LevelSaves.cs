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
        /// <summary>
        /// The first level whose result was scored; ad offers count the levels played since.
        /// </summary>
        public int firstLevelWithScores;
    }
}
