/*
 * Lays children out in a grid of constraintCount columns, filling each row left to right from the
 * top. It gives every child cellSize and returns the size needed to hold them plus padding.
 */
namespace ZenmeVo
{
    using UnityEngine;

    public class GridLayoutController : LayoutController
    {
        public Vector2 spacing;
        public int constraintCount = 1;
        public Vector2 cellSize;

        public override Vector2 space => spacing;

        protected override Vector2 LayoutCheck(RectTransform[] children)
        {

            var i = 0;
            var result = Vector2.zero;

            for (var height = 0; i < children.Length; height++)
            {
                for (var width = 0; i < children.Length && width < constraintCount; width++, i++)
                {
                    children[i].anchorMax = new Vector2(0, 1);
                    children[i].anchorMin = new Vector2(0, 1);
                    children[i].sizeDelta = cellSize;
                    var center = Vector2.Scale(children[i].sizeDelta, new Vector2(0, 1) - Vector2.Scale(children[i].pivot, new Vector2(-1, 1)));
                    // With cellSize (100,50), spacing (10,5), padding left 4 and top 6, and pivot
                    // (0.5,0.5), center is (50,25). The child at column 1, row 2 lands at x
                    // 110+4+50=164 and y -(110+6+25)=-141.
                    children[i].localPosition = new Vector2((cellSize.x + spacing.x) * width + padding.left + center.x, ((cellSize.y + spacing.y) * height + padding.top + center.y) * -1);
                    // Tracks the far corner; for the child above, this gives (164,141) - (50,25) +
                    // (100,50) = (214,166).
                    result = Vector2.Max(result, Vector2.Scale(children[i].localPosition, new Vector2(1, -1)) - center + children[i].sizeDelta);

                }
            }

            // 自身の描画領域に足りない部分に対して
            return result + new Vector2(padding.right, padding.bottom);
        }
    }
}
