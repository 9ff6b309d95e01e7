// Stand-in for TextMesh Pro's text components (TMPro is not on this machine): they keep the text the code sets so it can be read back.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = "";

        public string text
        {
            get => _text;
            set => _text = value ?? "";
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
