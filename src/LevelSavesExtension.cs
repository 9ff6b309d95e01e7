/*
 * Turns the zero-based saved level into the one-based number shown on screen.
 */
namespace Client
{
    public static class LevelSavesExtension
    {
        public static int GetLevelForText(this LevelSaves levelSaves)
        {
            return levelSaves.level + 1;
        }
    }
}
