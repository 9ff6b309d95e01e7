namespace Client {
    public sealed class AnalyticsService
    {
        IYandexAppMetrica _yandexAppMetrica;
        LevelSaves _levelSaves;

        /// <summary>
        /// The body is empty, so calling it has no effect.
        /// </summary>
        public void LevelFinish(bool isWin, float time)
        {
        }


    }
}
