/*
 * Lobby screen references: the skin button and the tap-to-start label object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Client.View
{
    public class LobbyScreen : MonoBehaviour
    {
        public Button skinButton;
        public GameObject tapToStartLabel;
    }
}
