// Stand-in for the TextMeshPro package (TMPro): TMP_Text / TextMeshProUGUI keep the text, colour
// (from Graphic), alignment and enabled state; nothing is rendered. TextAlignmentOptions has
// Unity's values for the nine basic positions.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260,
        Left = 513, Center = 514, Right = 516,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028,
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;

        public virtual string text { get { return m_text; } set { m_text = value; } }

        public TextAlignmentOptions alignment { get { return m_textAlignment; } set { m_textAlignment = value; } }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
