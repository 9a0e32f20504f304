/*
 * Lays out a rect's children left to right from the top-left, with padding and spacing, and
 * returns the size they span for the base controller.
 */
using UnityEngine;

namespace ZenmeVo
{

    public class HorizontalLayoutController : LayoutController
    {
        public float spacing;
        public bool controllChildSize;

        public override Vector2 space => new Vector2(spacing, 0);

        protected override Vector2 LayoutCheck(RectTransform[] children)
        {
            float offset_x = 0;
            float heignt = 0;
            for (int i = 0; i < children.Length; i++)
            {
                children[i].anchorMax = new Vector2(0, 1);
                children[i].anchorMin = new Vector2(0, 1);
                if (controllChildSize)
                {
                    children[i].sizeDelta = new Vector2(children[i].sizeDelta.x, rt.sizeDelta.y - padding.vertical);
                }
                // k is the pivot's offset from the child's top-left corner. A 100x50 child with
                // pivot (0.5, 0.5) gets k = (50, 25), so its left edge sits at offset_x +
                // padding.left.
                var k = Vector2.Scale(children[i].sizeDelta, new Vector2(0, 1) - Vector2.Scale(children[i].pivot, new Vector2(-1, 1)));
                children[i].localPosition = new Vector2(offset_x + padding.left + k.x, (padding.top + k.y) * -1);
                offset_x += children[i].sizeDelta.x + spacing;
                heignt = Mathf.Max(heignt, children[i].sizeDelta.y);
            }
            return new Vector2(offset_x - spacing + padding.horizontal, heignt + padding.vertical);
        }
    }
}
