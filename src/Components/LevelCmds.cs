namespace Client.Components
{
    /// <summary>
    /// Go on to the next level.
    /// </summary>
    public struct LevelNextCmd
    {
    }

    /// <summary>
    /// Play the current level again.
    /// </summary>
    public struct LevelLoadCurrentCmd
    {
    }

    /// <summary>
    /// The level group loads its next level.
    /// </summary>
    public struct LevelGroupNextCmd
    {
    }

    /// <summary>
    /// The level group loads the saved level.
    /// </summary>
    public struct LevelGroupLoadCmd
    {
    }

    /// <summary>
    /// The level group loads the current level again.
    /// </summary>
    public struct LevelGroupLoadCurrentCmd
    {
    }
}
