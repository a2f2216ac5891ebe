// Stand-in for Unity's UI (UnityEngine.UI): Graphic, Image and Text as plain data that the game sets and the player's
// `screen` reads. There is no drawing; a size that Unity would measure from the art or the font is worked out plainly.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        /// Sizes the rect to the sprite's own size, as Unity does at one sprite pixel per canvas unit.
        public void SetNativeSize()
        {
            if (m_Sprite == null || rectTransform == null) return;
            Rect r = m_Sprite.rect;
            rectTransform.sizeDelta = new Vector2(r.width, r.height);
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public int fontSize = 14;

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

        /// The width of the longest line with no font at hand: a wide (CJK) character is fontSize wide, any other half.
        public float preferredWidth
        {
            get
            {
                float best = 0;
                foreach (string line in m_Text.Split('\n'))
                {
                    float w = 0;
                    foreach (char ch in line) w += ch >= '\u2E80' ? fontSize : fontSize * 0.5f;
                    if (w > best) best = w;
                }
                return best;
            }
        }
    }
}
