/*
 * An asset that describes the level map: the icons and colors of its cells, and groups that list
 * level names in order. GetGroupId turns a running level number into a group and a position inside
 * it, wrapping back to the first group after the last.
 */
using UnityEngine;

namespace Client
{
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
            public string[] levels;
            /// <summary>
            /// The group whose levels are the rounds.
            /// </summary>
            public bool forRounds;
        }

        public Color GetCellColor(CellColor cellColor)
        {
            switch (cellColor)
            {
                case CellColor.Passed:
                    return passedColor;
                case CellColor.Current:
                    return currentColor;
                // Any value other than Passed or Current gives nextColor.
                default:
                    return nextColor;
            }
        }

        /// <summary>
        /// Takes level modulo the total level count, then subtracts each group's length until the
        /// remainder fits. With groups of 3 and 4 levels, level 12 gives 12 % 7 = 5, then 2 in
        /// group 1. There must be at least one level in total, since the modulo divides by that
        /// total.
        /// </summary>
        public int GetGroupId(int level, out int groupLevelId)
        {
            var total = 0;
            foreach (var group in groups) total += group.levels.Length;
            groupLevelId = level % total;
            var groupId = 0;
            while (groupLevelId >= groups[groupId].levels.Length)
            {
                groupLevelId -= groups[groupId].levels.Length;
                groupId++;
            }
            return groupId;
        }
    }
}
