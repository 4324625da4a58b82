// Stand-in for TextMesh Pro: a text component that keeps its text, colour, size and alignment as data.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Center, Midline }

    public class TextMeshPro : MonoBehaviour
    {
        string m_text = "";
        Color m_color = new Color(1f, 1f, 1f, 1f);
        float m_fontSize = 36f;
        TextAlignmentOptions m_alignment = TextAlignmentOptions.TopLeft;

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public TextAlignmentOptions alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }
    }
}
