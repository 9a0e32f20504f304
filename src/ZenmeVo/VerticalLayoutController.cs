/*
 * Stacks children from top to bottom, starting at the top-left corner with spacing between them,
 * and reports the size the stack needs.
 */
using UnityEngine;

namespace ZenmeVo {
    public class VerticalLayoutController : LayoutController {

        public float spacing;
        public bool controllChildSize;

        public override Vector2 space { get { return new Vector2(0, spacing); } }

        protected override Vector2 LayoutCheck(RectTransform[] children) {
            var y = 0.0f;
            var width = 0.0f;
            for(var i = 0; i < children.Length; i++) {
                //子供の中心位置を左上にする
                children[i].anchorMax = new Vector2(0, 1);
                children[i].anchorMin = new Vector2(0, 1);

                //横幅の取得
                if(controllChildSize) {
                    children[i].sizeDelta = new Vector2(rt.sizeDelta.x - padding.horizontal, children[i].sizeDelta.y);
                }

                //位置の再設定
                var size = Vector2.Scale(children[i].sizeDelta, new Vector2(0, 1) - Vector2.Scale(children[i].pivot, new Vector2(-1, 1)));
                // size works out to (width × pivot.x, height × (1 − pivot.y)), so each child's
                // top-left corner lands at (padding.left, y − padding.top) whatever its pivot. For
                // example, a 100x40 child with pivot (0.5, 0.5) sits at (left + 50, y − top − 20).
                children[i].localPosition = new Vector2(padding.left + size.x, y - padding.top - size.y);
                y -= children[i].sizeDelta.y + spacing;

                width = Mathf.Max(width, children[i].sizeDelta.x);
            }
            // y ends at minus the sum of all heights and spacings, so one spacing is taken back.
            // Heights 40 and 30 with spacing 10 give 80 plus vertical padding; with no children
            // the height is the vertical padding minus spacing.
            return new Vector2(width + padding.horizontal, y * -1 - spacing + padding.vertical);
        }
    }
}
