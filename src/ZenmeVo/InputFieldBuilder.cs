/*
 * Builds a UI InputField from a prefab, or a default one when none is given. After the base build
 * it writes the stored text, alignment, font size and color onto the field. Each optional setting
 * is applied only when set, so the prefab's values stay otherwise, but the line type is always
 * switched to multi-line.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class InputFieldBuilder : UIBuilder
    {
        string text;
        /// <summary>
        /// -1 means "not set". SetFontSize ignores negative values and Show applies only sizes
        /// above zero, so 0 is accepted but never applied.
        /// </summary>
        int fontSize = -1;
        bool enableAlignment;
        TextAnchor alignment;
        bool enableColor;
        Color color;

        public InputFieldBuilder(string text = null) : base()
        {
            Init(null, text);
        }
        public InputFieldBuilder(GameObject prefab, string text = null) : base()
        {
            Init(prefab, text);
        }

        void Init(GameObject prefab, string text)
        {
            Init(prefab);
            this.text = text;
        }

        public void SetText(string text)
        {
            this.text = text;
        }

        public void SetFontSize(int size)
        {
            if (0 <= size)
            {
                fontSize = size;
            }
        }

        public void SetAlinment(TextAnchor alignment)
        {
            enableAlignment = true;
            this.alignment = alignment;
        }

        public void SetColor(float r, float g, float b)
        {
            SetColor(new Color(r, g, b));
        }
        public void SetColor(Color c)
        {
            enableColor = true;
            color = c;
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new InputFieldBuilder SetOrigin(TextAnchor anchor) { base.SetOrigin(anchor); return this; }
        public new InputFieldBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new InputFieldBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }

        public override GameObject Show()
        {
            if (prefab == null)
            {
                prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultInputField");
                if( prefab == null )
                {
                    return null;
                }
            }
            base.Show();
            // The field is used without a null check, so the prefab must carry an InputField.
            var input = go.GetComponent<InputField>();
            // Null text keeps the prefab's text, while an empty string clears it.
            if (text != null)
            {
                input.text = text;
            }
            // Every field built here becomes multi-line with Enter inserting a newline, whatever
            // the prefab says.
            input.lineType = InputField.LineType.MultiLineNewline;

            // Alignment, size and color go to the field's textComponent, so the placeholder text
            // keeps its own style.
            if (enableAlignment)
            {
                input.textComponent.alignment = alignment;
            }
            if (0 < fontSize)
            {
                input.textComponent.fontSize = fontSize;
            }
            if (enableColor)
            {
                input.textComponent.color = color;
            }

            return go;
        }
    }
}
