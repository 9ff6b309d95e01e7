using UnityEngine;

namespace Client
{
    /// <summary>
    /// Adds a Configs/LevelGroup entry to Unity's Create Asset menu.
    /// </summary>
    [CreateAssetMenu(fileName = "Levels", menuName = "Configs/LevelGroup")]
    public class LevelGroupConfig : ScriptableObject
    {
        [Header("Adress Components")] public Sprite cellBossIcon;
        public Sprite cellMarkIcon;
        public Sprite NextLevel, LastLevel;
        [Header("Assets Colors")] public Color passedColor;
        public Color currentColor, nextColor;
        [Space] public Group[] groups;
        /// <summary>
        /// Backgrounds of the level popup's cells, one for every ten levels of the
        /// GroupCount * TotalWorlds cycle.
        /// </summary>
        public Sprite[] BgGroupsSprite;
        public int GroupCount, TotalWorlds;

        /// <summary>
        /// Each cell state picks one of the three colors declared above.
        /// </summary>
        public enum CellColor
        {
            Passed,
            Current,
            Next
        }

        [System.Serializable]
        public struct Group
        {
            public string name;
            public Sprite[] sprites;
            /// <summary>
            /// Levels are listed per group; their order inside the array is the position within
            /// that group.
            /// </summary>
            public string[] levels;
            /// <summary>
            /// The group whose levels are the rounds.
            /// </summary>
            public bool forRounds;
        }

        public Color GetCellColor(CellColor cellColor)
        {
            return default;
        }

        /// <summary>
        /// Returns a group index and writes the position inside that group to groupLevelId.
        /// </summary>
        public int GetGroupId(int level, out int groupLevelId)
        {
            groupLevelId = default;
            return default;
        }
    }
}
