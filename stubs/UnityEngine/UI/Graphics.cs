// Stand-in for the UnityEngine.UI graphics: Graphic, MaskableGraphic, Image, RawImage, Text and
// VertexHelper. Nothing is drawn; they keep their state, size themselves (SetNativeSize) and Text
// measures its string (preferred sizes) with a plain metric.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Mesh builder handed to OnPopulateMesh; nothing is drawn, so it only collects and clears vertices.</summary>
    public class VertexHelper
    {
        private readonly List<Vector3> positions = new List<Vector3>();
        public void Clear() { positions.Clear(); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        /// <summary>
        /// Only stores the colour here; Unity's setter also marks the vertices dirty when the
        /// colour changes.
        /// </summary>
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetNativeSize() { }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it registers the graphic for a mesh
        /// rebuild.
        /// </summary>
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Type type { get { return m_Type; } set { m_Type = value; } }

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            if (m_Sprite == null) return;
            var rt = rectTransform;
            if (rt == null) return;
            rt.anchorMax = rt.anchorMin;
            // Uses the sprite's pixel size as it is; Unity divides it by the image's pixelsPerUnit
            // (the sprite's pixels per unit over the canvas's reference pixels per unit), so the
            // two agree only when that ratio is 1.
            rt.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }

        /// <summary>Sizes the rect to the part of the texture that uvRect shows.</summary>
        public override void SetNativeSize()
        {
            if (m_Texture == null) return;
            var rt = rectTransform;
            if (rt == null) return;
            rt.anchorMax = rt.anchorMin;
            // Keeps fractional sizes; Unity rounds each side to a whole number of pixels.
            rt.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
        }
    }

    /// <summary>
    /// A text label. Preferred sizes come from a plain metric: a character is 0.6 × fontSize wide
    /// (a full-width one, such as kana and kanji, 1 × fontSize) and a line 1.2 × fontSize × lineSpacing
    /// high; with horizontalOverflow Wrap the lines break at the rect's width.
    /// </summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private bool m_BestFit;
        [SerializeField] private int m_MaxSize = 40;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public bool resizeTextForBestFit { get { return m_BestFit; } set { m_BestFit = value; } }
        public int resizeTextMaxSize { get { return m_MaxSize; } set { m_MaxSize = value; } }
        public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; } }
        public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; } }

        public virtual float preferredWidth
        {
            get
            {
                float max = 0;
                foreach (var line in Lines()) max = Mathf.Max(max, LineWidth(line));
                return max;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                float wrapWidth = m_HorizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null
                    ? rectTransform.rect.width : float.PositiveInfinity;
                int count = 0;
                foreach (var line in Lines()) count += WrappedLineCount(line, wrapWidth);
                return count * LineHeight;
            }
        }

        private float LineHeight => m_FontSize * 1.2f * m_LineSpacing;

        /// <summary>The string as shown: rich-text tags removed.</summary>
        internal string PlainText
        {
            get
            {
                var s = m_Text ?? "";
                if (m_RichText) s = Regex.Replace(s, "</?(b|i|color|size|material|quad)(=[^>]*)?>", "");
                return s;
            }
        }

        private string[] Lines() { return PlainText.Replace("\r\n", "\n").Split('\n'); }

        private float CharWidth(char c)
        {
            bool wide = c >= 0x1100 && (c <= 0x115F || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
                || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6));
            return m_FontSize * (wide ? 1f : 0.6f);
        }

        private float LineWidth(string line)
        {
            float w = 0;
            foreach (var c in line) w += CharWidth(c);
            return w;
        }

        private int WrappedLineCount(string line, float width)
        {
            if (float.IsInfinity(width) || width <= 0) return 1;
            int lines = 1;
            float x = 0;
            foreach (var c in line)
            {
                float cw = CharWidth(c);
                if (x > 0 && x + cw > width) { lines++; x = 0; }
                x += cw;
            }
            return lines;
        }
    }
}
