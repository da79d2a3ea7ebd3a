// Stand-in for TextMeshPro (TMPro): only the members the scripts call; a text prints "name: text"
// when it changes.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TMP_Text : TextComponent
    {
        public TextAlignmentOptions alignment;
        public float fontSize;
        public Color color;

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
