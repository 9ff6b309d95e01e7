namespace Zenrorex.Mobile.Helpers
{
    public static class SetupGameHelper
    {
        /// <summary>
        /// Set once the player has started a game; being static, it lasts across scene reloads for
        /// the rest of the app's run.
        /// </summary>
        public static bool IsStarted;
    }
}
