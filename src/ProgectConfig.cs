namespace Client
{
    /// <summary>
    /// SDK keys of the app. These are placeholders: the real keys are put in for a release build.
    /// </summary>
    public static class ProgectConfig
    {
        public const string APP_METRICA_KEY = "APP_METRICA_KEY";
        public const string APPSFLYER_DEV_KEY = "APPSFLYER_DEV_KEY";
        public const string APP_ID = "APP_ID";
    }
}
