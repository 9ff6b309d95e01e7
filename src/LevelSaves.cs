using System;

namespace Client
{
    /// <summary>
    /// Serializable save record of the player's level and the current level's state.
    /// </summary>
    [Serializable]
    public sealed class LevelSaves
    {
        public int level;
        /// <summary>
        /// The first level whose result was scored; ad offers count the levels played since.
        /// </summary>
        public int firstLevelWithScores;
        /// <summary>
        /// Doors destroyed on the current level; next level starts it again at zero.
        /// </summary>
        public int DestroyedDoorCount;
        /// <summary>
        /// The tapped target's entity id, negated; -1 turns tap targeting off.
        /// </summary>
        public int TargetIndex;
        /// <summary>
        /// The special shot is ready once currentSpecBulbReload reaches allSpecBulbReload.
        /// </summary>
        public int currentSpecBulbReload;
        public int allSpecBulbReload;
        /// <summary>
        /// Times the current level was restarted.
        /// </summary>
        public int rebootCount;
        public bool itemReward;
        public bool upPopupUsed;
        public bool nextLevelPopupUsed;
        /// <summary>
        /// Ending flags: reached, watched and passed the level's ending.
        /// </summary>
        public bool reachedEnding;
        public bool watchedEnding;
        public bool passedEnding;
        public bool rateEnd;
        /// <summary>
        /// The HUD skin the level is shown with.
        /// </summary>
        public int skinType;
    }
}
