// Stand-in for UnityEngine.UI's Slider (Unity is not on this machine): it draws nothing, only keeps its value.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float value { get; set; }
    }
}
