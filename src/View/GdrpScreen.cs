/*
 * Holds this screen's accept button, assigned in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    public sealed class GdrpScreen : MonoBehaviour
    {
        public Button acceptButton;
    }
}
