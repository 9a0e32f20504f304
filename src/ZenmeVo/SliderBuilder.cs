/*
 * Collects settings for a Slider through setter calls and applies them all in Show, which falls
 * back to a default prefab path and then works on the go that base.Show provides. Show takes the
 * first four Image components under that object as background, fill, handle and frame in that
 * order, so the prefab must keep that hierarchy. Background and frame appear only if their setters
 * were called, while the fill is always styled. The slider's size comes from explicit values or
 * from sprite sizes, and without a handle the slider becomes a display-only gauge.
 */
using com.valmeto.lib.core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenmeVo {
    public class SliderBuilder : UIBuilder {
        private Color bgColor = Color.white;
        private Color fillColor = Color.white;
        private Color fgColor = Color.white;

        private string label;
        private UnityEngine.Events.UnityAction<float> action;

        private bool enableBg;
        private bool enableFg;
        private bool enableHandle;

        private Sprite bgSprite;
        private Sprite fillSprite;
        private Sprite fgSprite;
        private Sprite handleSprite;

        private float handleX;
        private float handleY;

        /// <summary>
        /// Slider position and size; a width or height of zero or less is added to the sprite size
        /// as an offset rather than used as is.
        /// </summary>
        private int sliderX;
        private int sliderY;
        private int sliderW;
        private int sliderH;
        /// <summary>
        /// 0 sizes the slider by the frame sprite, or failing that the background sprite; any other
        /// value keeps the fill sprite's size.
        /// </summary>
        private int sliderSizeBase;

        private bool enableValue;
        private float initValue;
        private float minValue;
        private float maxValue;

        public SliderBuilder(string name = null) : base(null) {
            SetName(name);
            Init(null);
        }

        public void SetSliderPos(int x, int y) {
            sliderX = x;
            sliderY = y;
        }

        public void SetSliderSize(int w, int h) {
            sliderW = w;
            sliderH = h;
        }

        public void SetSliderSizeBase(int baseType) {
            sliderSizeBase = baseType;
        }

        public void SetBg(string spritePath = null) {
            SetBg(spritePath, Color.white);
        }

        public void SetBg(Color color) {
            SetBg(null, color);
        }

        /// <summary>
        /// The sprite is loaded only for a non-null path, so a colour-only call keeps any sprite
        /// set earlier; either way the background is turned on.
        /// </summary>
        public void SetBg(string spritePath, Color color) {
            bgColor = color;
            if (spritePath != null) bgSprite = ResourceManager.GetSprite(spritePath);
            enableBg = true;
        }
        public void SetFill(string spritePath = null) {
            SetFill(spritePath, Color.white);
        }

        public void SetFill(Color color) {
            SetFill(null, color);
        }

        /// <summary>
        /// Unlike SetBg and SetFg this sets no enable flag, since Show styles the fill in every
        /// case.
        /// </summary>
        public void SetFill(string spritePath, Color color) {
            fillColor = color;
            if (spritePath != null) fillSprite = ResourceManager.GetSprite(spritePath);
        }

        public void SetFg(string spritePath = null) {//スライダーの枠なり
            SetFg(spritePath, Color.white);
        }

        /// <summary>
        /// The path is passed to ResourceManager.GetSprite even when null, and the frame is turned
        /// on whatever that returns.
        /// </summary>
        public void SetFg(string spritePath, Color color) {
            fgColor = color;
            fgSprite = ResourceManager.GetSprite(spritePath);
            enableFg = true;
        }

        /// <summary>
        /// dx and dy become the handle's anchoredPosition in Show.
        /// </summary>
        public void SetHandle(string spritePath, float dx = 0, float dy = 0) {
            enableHandle = true;
            handleSprite = ResourceManager.GetSprite(spritePath);
            handleX = dx;
            handleY = dy;
        }

        /// <summary>
        /// Range and value are applied only if this was called; otherwise the prefab's own stay.
        /// </summary>
        public void SetValue(float value, float min = 0f, float max = 100f) {
            enableValue = true;
            initValue = value;
            minValue = min;
            maxValue = max;
        }

        public void SetAction(UnityEngine.Events.UnityAction<float> action) {
            this.action = action;
        }

        public override GameObject Show() {
            if (prefab == null) {
                prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultSlider");
                // Without a loadable prefab nothing is built and null is returned.
                if (prefab == null) return null;
            }
            base.Show();

            Slider slider = go.GetComponentInChildren<Slider>();
            Image[] imgs = go.GetComponentsInChildren<Image>();
            // The indexes rely on GetComponentsInChildren returning images in hierarchy order;
            // fewer than four images throws here.
            Image bg = imgs[0];
            Image fill = imgs[1];
            Image handle = imgs[2];
            Image fg = imgs[3];

            RectTransform bgRect;
            RectTransform fgRect;

            if (enableBg) {
                bg.color = bgColor;
                if (bgSprite != null) {
                    bg.sprite = bgSprite;
                    bgRect = (RectTransform)bg.transform;
                    // The image takes the sprite's native pixel size.
                    bgRect.sizeDelta = new Vector2(bgSprite.rect.width, bgSprite.rect.height);
                }
            }
            else {
                bg.gameObject.SetActive(false);
            }

            if (enableFg) {
                fg.color = fgColor;
                if (fgSprite != null) {
                    fg.sprite = fgSprite;
                    fgRect = (RectTransform)fg.transform;
                    fgRect.sizeDelta = new Vector2(fgSprite.rect.width, fgSprite.rect.height);
                }
            }
            else {
                fg.gameObject.SetActive(false);
            }

            fill.color = fillColor;
            if (fillSprite != null){
                fill.sprite = fillSprite;
            }

            RectTransform rect = (RectTransform)slider.transform;

            float width = 0;
            float height = 0;
            if (fillSprite != null) {
                width = fillSprite.rect.width;
                height = fillSprite.rect.height;
            }

            // Example: a 300x40 frame sprite with sliderW -20 and sliderH 0 gives 280x40; with no
            // sprites and sliderW 0 the width stays 0, so the prefab's own width is kept below.
            if (sliderSizeBase == 0) {
                if (enableFg && fgSprite != null) {
                    width = fgSprite.rect.width;
                    height = fgSprite.rect.height;
                }
                else if (enableBg && bgSprite != null) {
                    width = bgSprite.rect.width;
                    height = bgSprite.rect.height;
                }
            }

            rect.anchoredPosition = new Vector2(sliderX, sliderY);
            float w = sliderW;
            if (sliderW <= 0) w = width + sliderW;
            float h = sliderH;
            if (sliderH <= 0) h = height + sliderH;
            if (w <= 0) w = rect.sizeDelta.x;
            if (h <= 0) h = rect.sizeDelta.y;
            rect.sizeDelta = new Vector2(w, h);

            if (enableHandle) {
                handle.sprite = handleSprite;
                RectTransform handleRect = handle.rectTransform;
                handleRect.sizeDelta = new Vector2(handleSprite.rect.width, handleSprite.rect.height);
                handleRect.anchoredPosition = new Vector2(handleX, handleY);
            }
            else {
                // The prefab must contain a NonDrawingGraphic and a handle; both are hidden,
                // handleRect is cleared and input is disabled, so the slider only shows its value.
                slider.GetComponentInChildren<NonDrawingGraphic>().gameObject.SetActive(false);
                slider.handleRect.parent.gameObject.SetActive(false);
                slider.handleRect = null;
                slider.interactable = false;
            }

            if (enableValue) {
                // min and max are set before value so the value is clamped to the new range, not
                // to the prefab's.
                slider.minValue = minValue;
                slider.maxValue = maxValue;
                slider.value = initValue;
            }

            // The listener is added after the initial value, so setting that value does not call
            // action.
            if (action != null) {
                slider.onValueChanged.AddListener(action);
            }

            return go;
        }
    }
}
