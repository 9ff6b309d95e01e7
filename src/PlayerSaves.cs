namespace Client
{
    [System.Serializable]
    public sealed class PlayerSaves
    {
        /// <summary>
        /// Stored in the save data, so it persists between sessions.
        /// </summary>
        public int openUnitsCount;
        public int experience;

        public bool HasLockUnits(int unitsCount)
        {
            return default;
        }
    }
}
