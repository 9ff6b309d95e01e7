// Stand-in for UnityEngine.UI's Slider (Unity is not on this machine): it draws nothing, only keeps its value, held between minValue and maxValue as in Unity.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float _value;

        public float minValue { get; set; }

        public float maxValue { get; set; } = 1f;

        public float value
        {
            get => _value;
            set => _value = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}
