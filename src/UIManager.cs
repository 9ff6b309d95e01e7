namespace Client
{
    /// <summary>
    /// UI state shared by the screens; task is the level progress the win screen's bar shows.
    /// </summary>
    public sealed class UIManager
    {
        public static readonly UIManager Instance = new UIManager();

        public ProgressTask task = new ProgressTask();

        /// <summary>
        /// Progress before the last level, after it, and the amount that fills the bar.
        /// </summary>
        public sealed class ProgressTask
        {
            public float beforeCurrent;
            public float current;
            public float total;
        }
    }
}
