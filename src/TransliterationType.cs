namespace Client
{
    public enum TransliterationType
    {
        /// <summary>
        /// Russian letters to plain Latin ones.
        /// </summary>
        Generic
    }
}
