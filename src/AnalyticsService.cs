using System.Collections.Generic;

namespace Client {
    public sealed class AnalyticsService
    {
        IYandexAppMetrica _yandexAppMetrica;
        LevelSaves _levelSaves;

        public AnalyticsService(IYandexAppMetrica yandexAppMetrica, LevelSaves levelSaves)
        {
            _yandexAppMetrica = yandexAppMetrica;
            _levelSaves = levelSaves;
        }

        /// <summary>
        /// The body is empty, so calling it has no effect.
        /// </summary>
        public void LevelFinish(bool isWin, float time)
        {
        }

        /// <summary>
        /// level is one-based, as players count levels.
        /// </summary>
        public void LevelStart(int level)
        {
            _yandexAppMetrica?.ReportEvent("level_start", new Dictionary<string, object> { { "level", level } });
        }
    }
}
