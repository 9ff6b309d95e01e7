using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// The raise button with its line of level marks, one line per track.
    /// </summary>
    public sealed class RaiseLevelButton : EventButton
    {
        public GameObject[] freeMarks;
        public GameObject[] premiumMarks;

        /// <summary>
        /// Shows one mark per level bought on each track.
        /// </summary>
        public void SetLine(int freeLevel, int premiumLevel)
        {
            for (var i = 0; i < freeMarks.Length; i++)
            {
                freeMarks[i].SetActive(i < freeLevel);
            }

            for (var i = 0; i < premiumMarks.Length; i++)
            {
                premiumMarks[i].SetActive(i < premiumLevel);
            }
        }
    }
}
