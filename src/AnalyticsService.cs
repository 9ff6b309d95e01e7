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
        /// Reports the saved level, one-based, as won or lost after time seconds.
        /// </summary>
        public void LevelFinish(bool isWin, float time)
        {
            _yandexAppMetrica.ReportEvent("level_finish", new Dictionary<string, object> { { "level", _levelSaves.level + 1 }, { "result", isWin ? "win" : "lose" }, { "time", time } });
        }

        /// <summary>
        /// level is one-based, as players count levels.
        /// </summary>
        public void LevelStart(int level)
        {
            _yandexAppMetrica.ReportEvent("level_start", new Dictionary<string, object> { { "level", level } });
        }
    }
}
