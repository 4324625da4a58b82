// Stand-in for TextMesh Pro: a text component that keeps its text, colour, size and alignment as data.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Midline }

    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36f;
        public TextAlignmentOptions alignment;
    }
}
