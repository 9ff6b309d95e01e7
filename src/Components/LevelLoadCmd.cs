/*
 * Component struct carrying the id of a level to load.
 */
namespace Client.Components
{
    public struct LevelLoadCmd
    {
        public int id;
    }
}
