/*
 * Sets up a list builder for horizontal scrolling. The setters record spacing, fit-to-height and
 * infinite scrolling, and SetLayout applies them to the ScrollController and adds a
 * HorizontalLayoutController to its content.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{

    public class HorizontalListBuilder : UIListBuilder
    {
        protected float UiSpacing;
        private bool justFit;
        protected bool infinity;

        public HorizontalListBuilder()
        {
            Init();
        }
        public HorizontalListBuilder(GameObject viewPrefab)
        {
            Init(viewPrefab);
        }

        public void SetUiSpacing(float w)
        {
            UiSpacing = w;
        }

        public void JustFitHeight(bool justFit = true)
        {
            this.justFit = justFit;
        }

        public void InfinityScroll(bool infinity=true)
        {
            this.infinity = infinity;
        }

        protected override void SetLayout(ScrollController sc, Rect rect)
        {
            sc.vertical = false;
            CheckScroll(sc, rect);
            // Infinite scrolling hides the scroll bar and uses unrestricted movement, so the
            // content is not clamped at its ends.
            if (infinity)
            {
                sc.infinity = true;
                ScrollBarHide(true);
                sc.movementType = ScrollRect.MovementType.Unrestricted;
            }
            // The layout controller copies the builder's padding, spacing and fit flag, then
            // resizes the content from its children every LateUpdate.
            var hl = sc.content.gameObject.AddComponent<HorizontalLayoutController>();
            hl.padding = viewPadding;
            hl.spacing = UiSpacing;
            hl.controllChildSize = justFit;
            // The content height is set once here from the viewport rect. The layout controller
            // then gives children this height minus padding each frame.
            if (justFit)
            {
                sc.content.sizeDelta = new Vector2(sc.content.sizeDelta.x, rect.height);
            }
        }
    }

}
