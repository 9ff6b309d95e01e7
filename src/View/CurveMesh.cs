using UnityEngine;

namespace Client.View
{
    /// <summary>
    /// The slingshot's aiming arc.
    /// </summary>
    public sealed class CurveMesh : MonoBehaviour
    {
        public LinesGenerator linesGenerator;
    }
}
