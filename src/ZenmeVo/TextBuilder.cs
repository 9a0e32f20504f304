/*
 * Builds a UI Text from a prefab, applying the stored settings in Show after base.Show produces
 * the object. Most setters only record a value and raise an enable flag, or use a sentinel, where
 * the prefab's own setting should otherwise stay. Font style and horizontal wrap always overwrite
 * the prefab, because Init gives them defaults. Several setters return the builder so calls can be
 * chained.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo {
    public class TextBuilder : UIBuilder {
        private string text;

        private bool enableAlignment;
        private TextAnchor alignment;

        /// <summary>
        /// -1 means unset; Show applies only sizes above zero, so 0 is stored but never applied.
        /// </summary>
        private int fontSize = -1;

        private FontStyle style;

        private bool enableColor;
        private Color color;

        /// <summary>
        /// Best fit and preferred size exclude each other: each resize call clears the other flag.
        /// </summary>
        private bool enableResizeFotBestFit;
        private bool enableResizeFotPreffedSize;
        private HorizontalWrapMode wrapMode;

        private bool enableoutline;
        private Color outlineColor;
        private Vector2 outlineDistance;

        public TextBuilder(string text = null) : base(null) {
            Init(null, text);
        }
		/// <summary>
		/// A single string argument binds to the constructor above, since C# prefers a normal-form
		/// match over a params expansion; string.Format throws on a malformed format.
		/// </summary>
		public TextBuilder(string format, params object[] args) : base(null) {
			Init(null, string.Format(format, args));
		}

		public TextBuilder(GameObject prefab, string text = null) : base(null) {
            Init(prefab, text);
        }

        /// <summary>
        /// Normal style and Overflow wrapping are written to the Text in Show even when no setter
        /// was called.
        /// </summary>
        private void Init(GameObject prefab, string text) {
            Init(prefab);
            this.text = text;
            style = FontStyle.Normal;
            wrapMode = HorizontalWrapMode.Overflow;
        }

        public TextBuilder SetText(string text) {
            this.text = text;
            return this;
        }

		public void SetTextf(string format, params object[] args) {
			text = string.Format(format, args);
        }

        public TextBuilder SetFontSize(int size) {
            if (0 <= size) fontSize = size;
            return this;
        }

        public TextBuilder SetAlinment(TextAnchor alignment) {
            enableAlignment = true;
            this.alignment = alignment;
            return this;
        }

        public void SetColor(float r, float g, float b) {
            SetColor(new Color(r, g, b));
        }
        public void SetColor(int r, int g, int b) {
            // Components are scaled from 0-255: (255,128,0) becomes (1, about 0.502, 0).
            SetColor(r / 255f, g / 255f, b / 255f);
        }

        public TextBuilder SetColor(Color c) {
            enableColor = true;
            color = c;
            return this;
        }

        /// <summary>
        /// Ignored while best fit is on, because Show then forces wrapping.
        /// </summary>
        public void SetWordWrap(HorizontalWrapMode wrapMode = HorizontalWrapMode.Wrap) {
            this.wrapMode = wrapMode;
        }

        public void ResizeForBestFit() {
            enableResizeFotBestFit = true;
            enableResizeFotPreffedSize = false;
        }

        public TextBuilder ResizeForPreffedSize() {
            enableResizeFotPreffedSize = true;
            enableResizeFotBestFit = false;
            return this;
        }

        public void SetFontStyle(FontStyle style) {
            this.style = style;
        }

        public void SetOutline(Color color, Vector2 distance) {
            enableoutline = true;
            outlineColor = color;
            outlineDistance = distance;
        }

        /// <summary>
        /// One distance is used on both axes: 2 gives (2,2).
        /// </summary>
        public void SetOutline(Color color, int distance = 1) {
            SetOutline(color, new Vector2(distance, distance));
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new TextBuilder SetAnchor(float x, float y) { base.SetAnchor(x, y); return this; }
        public new TextBuilder SetOrigin(TextAnchor anchor) { base.SetOrigin(anchor); return this; }
        public new TextBuilder SetParent(GameObject go) { base.SetParent(go); return this; }
        public new TextBuilder SetPivot(float x, float y) { base.SetPivot(x, y); return this; }
        public new TextBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new TextBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }

        public override GameObject Show() {
            if (prefab == null) {
                prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultText");
                if (prefab == null) return null;
            }
            base.Show();
            Text txt = go.GetComponent<Text>();

            if (text != null) txt.text = text;
            if (enableAlignment) txt.alignment = alignment;
            if (0 < fontSize) txt.fontSize = fontSize;

            if (enableColor) txt.color = color;

            // Best fit may size the text up to the current font size, which is read after
            // SetFontSize has been applied; lines wrap, and text beyond the height is cut off.
            if (enableResizeFotBestFit){
                txt.resizeTextForBestFit = true;
                txt.resizeTextMaxSize = txt.fontSize;
                txt.horizontalOverflow = HorizontalWrapMode.Wrap;
                txt.verticalOverflow = VerticalWrapMode.Truncate;
            }
            else{
                txt.horizontalOverflow = wrapMode;
                txt.verticalOverflow = VerticalWrapMode.Overflow;
            }

            txt.fontStyle = style;

            // Preferred size is measured after all settings above; with Wrap the width is kept and
            // only the height follows the wrapped text, while with Overflow a preferredWidth of
            // 240 makes the rect 240 wide.
            if (enableResizeFotPreffedSize) {
                RectTransform rect = txt.rectTransform;
                float width = txt.preferredWidth;
                if (wrapMode == HorizontalWrapMode.Wrap) width = rect.sizeDelta.x;
                rect.sizeDelta = new Vector2(width, txt.preferredHeight);
            }

            if (enableoutline) {
                var outline = go.AddComponent<Outline>();
                outline.effectColor = outlineColor;
                outline.effectDistance = outlineDistance;
            }

            return go;
        }
    }
}
