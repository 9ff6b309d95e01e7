using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// Shows the state object of the given index and hides the others.
    /// </summary>
    public sealed class ColorStateView : MonoBehaviour
    {
        public GameObject[] states;

        public void Set(int state)
        {
            for (var i = 0; i < states.Length; i++)
            {
                states[i].SetActive(i == state);
            }
        }
    }
}
