/*
 * Builds a collapsible panel: a button sits above a masked content area, and clicking the button
 * grows or shrinks the mask between zero height and the content's height. Constructors and setters
 * only store the button builder, the content builder and the animation time. Show loads the
 * accordion prefab, shows the button and the content as children of it, starts collapsed and wires
 * the toggle into the button's action. While the panel animates, it tells an enclosing
 * ScrollController that it is moving, and it may grow an outer mask along with it.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace ZenmeVo {
    public class AccordionBuilder : UIBuilder {
        ButtonBuilder bb;
        UIBuilder target;
        /// <summary>
        /// Seconds for the open and close tween; zero, the default, resizes at once with no tween.
        /// </summary>
        float animationTime;

        /// <summary>
        /// Every constructor calls Init(null) first; when no button is given, the button builder
        /// has no label until SetButton is called.
        /// </summary>
        public AccordionBuilder (UIBuilder target) {
            Init(null);
            bb = new ButtonBuilder();
            this.target = target;
        }

        public AccordionBuilder (string targetText) {
            Init(null);
            bb = new ButtonBuilder();
            SetTarget(targetText);
        }

        public AccordionBuilder (ButtonBuilder button, UIBuilder target) {
            Init(null);
            bb = button;
            this.target = target;
        }

        public AccordionBuilder (ButtonBuilder button, string targetText) {
            Init(null);
            bb = button;
            SetTarget(targetText);
        }

        public AccordionBuilder (string buttonLabel, UIBuilder target) {
            Init(null);
            SetButton(buttonLabel);
            this.target = target;
        }

        public AccordionBuilder (string buttonLabel, string targetText) {
            Init(null);
            SetButton(buttonLabel);
            SetTarget(targetText);
        }

        public void SetButton (ButtonBuilder builder) {
            bb = builder;
        }

        public void SetButton (string label) {
            bb = new ButtonBuilder();
            bb.SetLabel(label);
        }

        public void SetTarget (UIBuilder target) {
            this.target = target;
        }

        /// <summary>
        /// Wraps plain text in a word-wrapping TextBuilder anchored at the lower left, so that Show
        /// can later take its height from the text's preferred height.
        /// </summary>
        public void SetTarget (string text) {
            TextBuilder target = new TextBuilder(text);
            target.SetWordWrap(HorizontalWrapMode.Wrap);
            target.SetOrigin(TextAnchor.LowerLeft);
            this.target = target;
        }

        public void SetAnimation (float time) {
            animationTime = time;
        }

        public override GameObject Show () {
            prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultAccordion");
            base.Show();

            RectTransform rt = go.GetComponent<RectTransform>();
            RectTransform mask = go.GetComponentInChildren<RectMask2D>().rectTransform;
            RectTransform button = null;
            RectTransform child = null;

            // Without an explicit size on the accordion, the button takes its sprite's size.
            if (enableSize) {
                bb.SetSize(this.size);
            } else {
                bb.SetSizeBySprite();
            }
            bb.SetParent(go);
            // button and child are assigned further down in Show; the lambda captures the
            // variables, so it sees them when clicked. It toggles only from a settled state: with
            // child height 120 and mask height 0, diff.y is 120 and the panel opens; with mask
            // height 120, diff.y is 0 and it closes; mid-animation heights match neither case, so
            // the click is ignored.
            bb.SetAction(() => {
                Vector2 diff = child.sizeDelta - new Vector2(0.0f, mask.sizeDelta.y);
                if (Mathf.Abs(mask.sizeDelta.y) < 0.01f || Mathf.Abs(diff.y) < 0.01f) {
                    ScrollController sc = rt.GetComponentInParent<ScrollController>();
                    if (sc != null) {
                        sc.IsMoving(true);
                        // Clears the scroll controller's moving flag a little after the tween
                        // ends.
                        RxUtil.DoAfter(animationTime + 0.1f, () => {
                            if (sc != null)
                                sc.IsMoving(false);
                        });
                    }
                    // The root's height becomes the button height plus the new mask height, e.g.
                    // 60 + 120 = 180 when opening and 60 + 0 when closing.
                    Vector2 targetSize = button.sizeDelta + new Vector2(0.0f, diff.y);
                    RectTransform parentMask = go.GetComponentInParent<RectMask2D>().rectTransform;
                    if (animationTime > 0.0f) {
                        LeanTween.size(mask, diff, animationTime);
                        var tween = LeanTween.size(rt, targetSize, animationTime);
                        // When there is no scroll controller, or the nearest outer mask is not a
                        // direct child of it, that mask grows on each tween step by the change in
                        // the root's size, so the enclosing area follows the animation.
                        if (sc == null || parentMask.parent != sc.transform) {
                            var before = rt.sizeDelta;
                            tween.setOnUpdateVector2((Vector2 size) => {
                                parentMask.sizeDelta += rt.sizeDelta - before;
                                before = rt.sizeDelta;
                            });
                        }
                    } else {
                        mask.sizeDelta = diff;
                        rt.sizeDelta = targetSize;
                    }
                }
            });
            button = bb.Show<RectTransform>();
            // Placed first among go's children.
            button.SetSiblingIndex(0);

            target.SetParent(mask);
            child = target.Show<RectTransform>();
            // Start collapsed: the root matches the button and the mask has zero height.
            rt.sizeDelta = new Vector2(button.sizeDelta.x, button.sizeDelta.y);
            mask.sizeDelta = new Vector2(rt.sizeDelta.x, 0.0f);
            // Deferred by one frame. The text width is set first so its preferred height is
            // measured at the accordion's width; that height then becomes the content height the
            // toggle opens to.
            RxUtil.DoNextFrame(() => {
                var txt = child.GetComponent<Text>();
                if (txt != null) {
                    child.sizeDelta = new Vector2(rt.sizeDelta.x, child.sizeDelta.y);
                    child.sizeDelta = new Vector2(rt.sizeDelta.x, txt.preferredHeight);
                }
            });
            return go;
        }
    }
}
