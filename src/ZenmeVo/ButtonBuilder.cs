/*
 * Collects settings for a clickable button and turns them into a GameObject in Show. Setters only
 * store values, and several return the builder for chaining. Show loads the prefab, applies a
 * default or sprite-based size, loads a lazy sprite, adds the label and image, then wires click
 * listeners that check a condition, run the action and play a sound. That sound comes from the
 * image path or from a static default. Optional press handling follows each held frame through
 * UniRx, reports press and release, and fires repeated clicks for auto-click. The static default
 * size and sound are shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ZenmeVo {
    public class ButtonBuilder : UIBuilder {
        private TextBuilder tb;
        /// <summary>
        /// Checked on every click; both constructors set it to always return true.
        /// </summary>
        private Func<bool> condition;
        private UnityAction action;
        private UnityAction<Button> actionWithButton;
        /// <summary>
        /// Called on every held frame with the held-frame count and the seconds held; releaseAction
        /// gets the same pair on pointer up.
        /// </summary>
        private UnityAction<int, float> pressAction;
        private UnityAction<int, float> releaseAction;
        private Sprite sprite;
        /// <summary>
        /// Number of held frames before auto-click starts; -1 turns auto-click off.
        /// </summary>
        private int autoClickStartTime = -1;
        private int fontSize;
        private bool willDestoryOnClick;
        private GameObject destroyObject;
        private int autoClickFrequency;
        private string spritePath;
        private bool willResizeBySprite;
        private Color color = Color.white;
        private string soundId;
        /// <summary>
        /// These static defaults apply to every builder shown after they are set.
        /// </summary>
        private static bool enableDefaultSize;
        private static Vector2 defaultSize;
        private static string defaultSoundId;
        private static readonly string defaultImageSoundId = "sound/se_kettei";
        /// <summary>
        /// Maps image paths to click sounds. A null value clears the sound, though Show still
        /// substitutes defaultSoundId when one is set; paths not listed get defaultImageSoundId.
        /// </summary>
        private static readonly Dictionary<string, string> buttonImageIdToSoundId = new Dictionary<string, string>() {
            {"2d/image/system/icon_modoru", "sound/se_cancel"},
            {"2d/image/system/icon_modosu", "sound/se_cancel"},
            {"2d/image/system/icon_close", "sound/se_cancel"},
            {"2d/image/system/icon_back", "sound/se_cancel"},
            {"2d/image/system/icon_no", "sound/se_cancel"},
            {"2d/image/system/doui_no", "sound/se_cancel"},
            {"2d/image/system/icon_fall", "sound/se_crane"},
            {"2d/image/system/icon_stop", "sound/se_menu"},
            {"2d/image/system/arrow_l_00", null},
            {"2d/image/system/arrow_l_01", null},
            {"2d/image/system/arrow_r_00", null},
            {"2d/image/system/arrow_r_01", null},
        };

        public ButtonBuilder () {
            Init(null);
            fontSize = -1;
            this.condition = () => true;
        }

        public ButtonBuilder (GameObject buttonPrefab) {
            Init(buttonPrefab);
            fontSize = -1;
            this.condition = () => true;
        }

        public void WillDestroyOnClick () {
            WillDestroyOnClick(null);
        }

        public void WillDestroyOnClick (GameObject destroyObject) {
            willDestoryOnClick = true;
            this.destroyObject = destroyObject;
        }

        public void SetText (TextBuilder text) {
            tb = text;
        }

        /// <summary>
        /// Replaces any earlier text builder with a centred label.
        /// </summary>
        public ButtonBuilder SetLabel (string label, bool willWrap = false) {
            tb = new TextBuilder(null);
            tb.SetAlinment(TextAnchor.MiddleCenter);
            tb.SetText(label);
            if (willWrap)
                tb.SetWordWrap(HorizontalWrapMode.Wrap);
            return this;
        }

        /// <summary>
        /// Each action setter clears the other kind of click action, so only one is active; the
        /// overloads without a condition keep the current condition.
        /// </summary>
        public void SetAction (Func<bool> condition, UnityAction action) {
            this.condition = condition;
            this.action = action;
            actionWithButton = null;
        }

        public void SetAction (Func<bool> condition, UnityAction<Button> action) {
            this.condition = condition;
            this.actionWithButton = action;
            this.action = null;
        }

        public ButtonBuilder SetAction (UnityAction action) {
            this.action = action;
            this.actionWithButton = null;
            return this;
        }

        public void SetActionWithButton (UnityAction<Button> action) {
            this.actionWithButton = action;
            this.action = null;
        }

        /// <summary>
        /// The single-argument form also clears any release action.
        /// </summary>
        public ButtonBuilder SetPressAction (UnityAction<int, float> action) {
            this.pressAction = action;
            this.releaseAction = null;
            return this;
        }

        public void SetPressAction (UnityAction<int, float> action, UnityAction<int, float> releaseAction) {
            this.pressAction = action;
            this.releaseAction = releaseAction;
        }

        public ButtonBuilder SetAutoClickByPress (int startTime = 5, int frequency = 10) {
            autoClickStartTime = startTime;
            autoClickFrequency = frequency;
            return this;
        }

        /// <summary>
        /// SetAutoClickByPress で指定した短押し時の連打を解除する
        /// </summary>
        public void ResetAutoClick () {
            autoClickStartTime = -1;
            autoClickFrequency = -1;
        }

        public void SetImage (Sprite sprite) {
            this.sprite = sprite;
        }

        /// <summary>
        /// Loads the sprite now and picks the click sound from the path; SetImageLazy instead
        /// defers loading to Show.
        /// </summary>
        public ButtonBuilder SetImage (string resourcePath) {
            this.sprite = ResourceManager.GetSprite(resourcePath);
            SetSoundByImage(resourcePath);
            return this;
        }

        public void SetImageLazy (string resourcePath) {
            this.spritePath = resourcePath;
            SetSoundByImage(resourcePath);
        }

        public void SetColor (Color color) {
            this.color = color;
        }

        /// <summary>
        /// With a lazy path set, this marks the button to be resized in Show once the sprite is
        /// loaded; with a sprite already loaded, it sizes to the sprite's rect now. With neither,
        /// nothing changes.
        /// </summary>
        public ButtonBuilder SetSizeBySprite () {
            if (spritePath != null) {
                willResizeBySprite = true;
            }
            if (sprite == null)
                return this;
            SetSize(sprite.rect.width, sprite.rect.height);
            return this;
        }

        public void SetSizeBySprite (Vector2 size) {
            SetSizeBySprite(size.x, size.y);
        }

        /// <summary>
        /// Fits the sprite inside the w by h box and keeps its aspect ratio: a 200x100 sprite in a
        /// 100x100 box is divided by max(2, 1) = 2, giving 100x50. Without a sprite, the box size
        /// is used as it is.
        /// </summary>
        public void SetSizeBySprite (float w, float h) {
            if (sprite == null) {
                SetSize(w, h);
                return;
            }
            var spriteSize = sprite.rect.size;
            SetSize(spriteSize / Mathf.Max(spriteSize.x / w, spriteSize.y / h));
        }

        public void SetFontSize (int fontSize) {
            this.fontSize = fontSize;
        }

        public ButtonBuilder SetSound (string soundId) {
            this.soundId = soundId;
            return this;
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new ButtonBuilder SetParent (GameObject go) { base.SetParent(go); return this; }
        public new ButtonBuilder SetPosition (float x, float y) { base.SetPosition(x, y); return this; }
        public new ButtonBuilder SetSize (float w, float h) { base.SetSize(w, h); return this; }
        public new ButtonBuilder SetPivot (float x, float y) { base.SetPivot(x, y); return this; }
        public new ButtonBuilder SetAnchor (float x, float y) { base.SetAnchor(x, y); return this; }
        public new ButtonBuilder SetOrigin (TextAnchor anchor) { base.SetOrigin(anchor); return this; }

        /// <summary>
        /// A null path leaves the current sound unchanged.
        /// </summary>
        public void SetSoundByImage (string resourcePath) {
            if (resourcePath == null)
                return;
            if (!buttonImageIdToSoundId.ContainsKey(resourcePath)) {
                SetSound(defaultImageSoundId);
                return;
            }
            SetSound(buttonImageIdToSoundId[resourcePath]);
        }

        public override GameObject Show () {
            // Falls back to the default prefab; if that also fails to load, nothing is shown and
            // null is returned.
            if (prefab == null) {
                prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultButton");
                if (prefab == null) {
                    return null;
                }
            }

            // The default size applies only when no size was set explicitly.
            if (!enableSize && enableDefaultSize) {
                SetSize(defaultSize);
            }

            // Loads the lazy sprite; SetImage chooses the sound from the path again, replacing any
            // SetSound call made after SetImageLazy.
            if (spritePath != null) {
                SetImage(spritePath);
                if (willResizeBySprite) {
                    SetSizeBySprite();
                }
            }

            base.Show();
            // The label is sized to the button's final size and shown as a child of go, after
            // base.Show.
            if (tb != null) {
                tb.SetSize(go.GetComponent<RectTransform>().sizeDelta);
                tb.SetParent(go.transform);
                tb.SetFontSize(fontSize);
                tb.Show();
            }

            var image = go.GetComponent<Image>();
            if (image != null) {
                if (sprite != null) {
                    image.sprite = sprite;
                    var border = image.sprite.border;
                    // A sprite with borders is drawn sliced, so its edges keep their size when the
                    // button is resized.
                    if (border != Vector4.zero) {
                        image.type = Image.Type.Sliced;
                    }
                }
                // The colour is applied whether or not a sprite was set.
                image.color = color;
            }

            Button btn = go.GetComponent<Button>();
            // The default sound fills in only when no sound is set, including a null that came
            // from the image table.
            if (soundId == null && defaultSoundId != null) {
                soundId = defaultSoundId;
            }
            // The condition and action are copied to locals so that later setter calls do not
            // change this button; soundId is still read from the field at click time.
            var localCondition = condition;
            if (action != null) {
                var localAction = action;
                btn.onClick.AddListener(() => {
                    // The action runs before its sound; a failed condition skips the action and
                    // plays the refusal sound instead.
                    if (localCondition()) {
                        localAction();
                        if (soundId != null) {
                            SoundManager.Instance.PlaySe(soundId);
                        }
                    } else {
                        SoundManager.Instance.PlaySe("sound/se_no");
                    }
                });
            } else if (actionWithButton != null) {
                var localAction = actionWithButton;
                btn.onClick.AddListener(() => {
                    if (localCondition()) {
                        localAction(btn);
                        if (soundId != null) {
                            SoundManager.Instance.PlaySe(soundId);
                        }
                    } else {
                        SoundManager.Instance.PlaySe("sound/se_no");
                    }
                });
            } else if (pressAction == null) {
                btn.onClick.AddListener(() => {
                    SoundManager.Instance.PlaySe("sound/se_no");
                });
            }

            // This listener is added after the action listener, so the action runs before the
            // button, and the optional extra object, are destroyed.
            if (willDestoryOnClick) {
                btn.onClick.AddListener(() => {
                    if (destroyObject) {
                        GameObject.Destroy(destroyObject);
                    }
                    GameObject.Destroy(go);
                });
            }

            // Press handling is wired when a press action is set or auto-click is on.
            if (pressAction != null || 0 <= autoClickStartTime) {
                var startTime = autoClickStartTime;
                var localPressAction = pressAction;
                var localReleaseAction = releaseAction;
                var autoClickTimer = new Timer();
                // The auto-click loop callback invokes onClick, so each repeat passes through the
                // same condition and sound as a tap. When auto-click is off, a timer with an empty
                // callback is used in its place.
                if (0 <= startTime) {
                    autoClickTimer.InitCountDownLoop(autoClickFrequency, () => {
                        btn.onClick.Invoke();
                    });
                } else {
                    autoClickTimer.InitCountDownLoop(2000, () => {});
                }
                var repeatCount = 0;
                var repeatTime = 0.0f;
                var isExit = false;

                var trigger = go.AddComponent<ObservableEventTrigger>();
                // A per-frame stream that begins on pointer down, which resets the counters. It
                // ends on pointer exit, on pointer up (which reports the release if the button is
                // interactable) or on disable. Repeat resubscribes, so the next press starts it
                // again.
                var observable = btn.UpdateAsObservable()
                                    .SkipUntil(trigger.OnPointerDownAsObservable()
                                        .Do(_ => {
                                            repeatTime = 0.0f;
                                            repeatCount = 0;
                                        }))
                                    .TakeUntil(trigger.OnPointerExitAsObservable()
                                        .Do(_ => {
                                            isExit = true;
                                        }))
                                    .TakeUntil(trigger.OnPointerUpAsObservable()
                                        .Do(_ => {
                                            if (!btn.interactable)
                                                return;
                                            if (localReleaseAction != null)
                                                localReleaseAction(repeatCount, repeatTime);
                                        }))
                                    .TakeUntil(go.OnDisableAsObservable())
                                    .Repeat();
                // Each held frame on an interactable button adds one to the count, adds the frame
                // time, calls the press action and, from the startTime-th frame on, advances the
                // auto-click timer; with startTime 5, the timer first updates on the fifth frame.
                // When auto-click is off, startTime is -1, so the empty timer updates every frame.
                // AddTo disposes the subscription when the button's object is destroyed.
                observable.Subscribe(_ => {
                    if (!btn.interactable)
                        return;
                    repeatCount++;
                    repeatTime += Time.deltaTime;
                    if (localPressAction != null)
                        localPressAction(repeatCount, repeatTime);
                    if (startTime <= repeatCount)
                        autoClickTimer.Update();
                }).AddTo(btn);
            }

            return go;
        }

        public static void SetDefaultSize (float w, float h) {
            SetDefaultSize(new Vector2(w, h));
        }

        /// <summary>
        /// Used by later Show calls of any builder that has no size of its own.
        /// </summary>
        public static void SetDefaultSize (Vector2 size) {
            enableDefaultSize = true;
            defaultSize = size;
        }

        /// <summary>
        /// Used in Show by any builder whose sound is still null.
        /// </summary>
        public static void SetDefaultSoundId (string soundId) {
            defaultSoundId = soundId;
        }
    }
}
