// Stand-in for the UnityEngine.UI automatic layout: LayoutGroup (horizontal, vertical, grid) and
// ContentSizeFitter. A plain arrangement once a frame (LateUpdate): children placed one after the
// other from the top-left inside the padding, sizes from the texts' and groups' preferred sizes.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Preferred and minimum sizes of a UI object, for groups and fitters.</summary>
    internal static class LayoutUtil
    {
        /// <summary>axis 0 = width, 1 = height.</summary>
        public static float Preferred(RectTransform rt, int axis)
        {
            if (rt == null) return 0;
            // Takes the first enabled group, text, image or raw image it finds; Unity's
            // LayoutUtility instead takes the largest value over all layout elements on the
            // object, and LayoutElement components override them there.
            var group = rt.GetComponent<LayoutGroup>();
            if (group != null && group.enabled) return group.PreferredSize(axis);
            var text = rt.GetComponent<Text>();
            if (text != null && text.enabled) return axis == 0 ? text.preferredWidth : text.preferredHeight;
            var image = rt.GetComponent<Image>();
            // Only Simple images count here, so Sliced, Tiled and Filled ones give 0; in Unity,
            // Simple and Filled report the sprite size and Sliced and Tiled report their border
            // size.
            if (image != null && image.enabled && image.sprite != null && image.type == Image.Type.Simple)
                return axis == 0 ? image.sprite.rect.width : image.sprite.rect.height;
            var raw = rt.GetComponent<RawImage>();
            if (raw != null && raw.enabled && raw.texture != null)
                return axis == 0 ? raw.texture.width * raw.uvRect.width : raw.texture.height * raw.uvRect.height;
            return 0;
        }

        public static float Min(RectTransform rt, int axis)
        {
            if (rt == null) return 0;
            var group = rt.GetComponent<LayoutGroup>();
            if (group != null && group.enabled) return group.MinSize(axis);
            return 0;
        }

        public static float Current(RectTransform rt, int axis) { var r = rt.rect; return axis == 0 ? r.width : r.height; }

        /// <summary>Places a child at x,y from the parent's top-left corner with the given size (anchors at the top-left).</summary>
        public static void Place(RectTransform child, float x, float y, float w, float h)
        {
            child.anchorMin = new Vector2(0, 1);
            child.anchorMax = new Vector2(0, 1);
            child.sizeDelta = new Vector2(w, h);
            child.anchoredPosition = new Vector2(x + child.pivot.x * w, -(y + (1 - child.pivot.y) * h));
        }

        /// <summary>0, 0.5 or 1 for left/centre/right (axis 0) or upper/middle/lower (axis 1).</summary>
        public static float Align(TextAnchor a, int axis)
        {
            int i = (int)a;
            return axis == 0 ? (i % 3) * 0.5f : (i / 3) * 0.5f;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value ?? new RectOffset(); } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>The active UI children that the group arranges.</summary>
        protected List<RectTransform> Children()
        {
            var list = new List<RectTransform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i) is RectTransform c && c.gameObject.activeSelf) list.Add(c);
            }
            return list;
        }

        internal abstract float PreferredSize(int axis);
        /// <summary>
        /// Returns only the padding; Unity's groups add their children's minimum sizes and the
        /// spacing.
        /// </summary>
        internal virtual float MinSize(int axis) { return axis == 0 ? m_Padding.horizontal : m_Padding.vertical; }
        internal abstract void Arrange();

        /// <summary>Sizes the group first when a ContentSizeFitter sits beside it, then places the children.</summary>
        protected virtual void LateUpdate()
        {
            if (rectTransform == null) return;
            var fitter = GetComponent<ContentSizeFitter>();
            if (fitter != null && fitter.enabled) fitter.Fit();
            // Runs every frame, and nested groups arrange in whatever order their LateUpdate calls
            // come; Unity lays out only when marked dirty, computing sizes from the children up
            // and setting them from the root down.
            Arrange();
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        [SerializeField] protected bool m_ChildForceExpandWidth = true;
        [SerializeField] protected bool m_ChildForceExpandHeight = true;
        [SerializeField] protected bool m_ChildControlWidth = true;
        [SerializeField] protected bool m_ChildControlHeight = true;

        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
        public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
        public bool childControlWidth { get { return m_ChildControlWidth; } set { m_ChildControlWidth = value; } }
        public bool childControlHeight { get { return m_ChildControlHeight; } set { m_ChildControlHeight = value; } }

        /// <summary>0 for a horizontal group, 1 for a vertical one.</summary>
        protected abstract int MainAxis { get; }

        private bool Controls(int axis) => axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
        private bool Expands(int axis) => axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
        private float Pad(int axis) => axis == 0 ? m_Padding.horizontal : m_Padding.vertical;

        private float ChildSize(RectTransform c, int axis) => Controls(axis) ? LayoutUtil.Preferred(c, axis) : LayoutUtil.Current(c, axis);

        internal override float PreferredSize(int axis)
        {
            var children = Children();
            float total = 0;
            foreach (var c in children)
            {
                float s = ChildSize(c, axis);
                total = axis == MainAxis ? total + s : Mathf.Max(total, s);
            }
            if (axis == MainAxis && children.Count > 1) total += m_Spacing * (children.Count - 1);
            return total + Pad(axis);
        }

        internal override void Arrange()
        {
            var children = Children();
            if (children.Count == 0) return;
            int main = MainAxis, cross = 1 - main;
            var size = rectTransform.rect.size;
            float innerMain = size[main] - Pad(main), innerCross = size[cross] - Pad(cross);

            var mainSizes = new float[children.Count];
            float used = m_Spacing * (children.Count - 1);
            for (int i = 0; i < children.Count; i++) { mainSizes[i] = ChildSize(children[i], main); used += mainSizes[i]; }
            // When the children need more than the space, extra goes negative and they run past
            // the far edge; Unity, when it controls sizes, shrinks them from preferred toward
            // their minimum sizes instead.
            float extra = innerMain - used;
            if (extra > 0 && Controls(main) && Expands(main))
            {
                for (int i = 0; i < mainSizes.Length; i++) mainSizes[i] += extra / children.Count;
                extra = 0;
            }
            float pos = (main == 0 ? m_Padding.left : m_Padding.top) + Mathf.Max(0, extra) * LayoutUtil.Align(m_ChildAlignment, main);
            for (int i = 0; i < children.Count; i++)
            {
                var c = children[i];
                float cs = ChildSize(c, cross);
                // Keeps at least the child's preferred size, so a wide child can overflow; Unity
                // limits the cross size to the space inside the padding (not below the child's
                // minimum), shrinking it instead.
                if (Controls(cross) && Expands(cross)) cs = Mathf.Max(cs, innerCross);
                float crossPos = (cross == 0 ? m_Padding.left : m_Padding.top) + (innerCross - cs) * LayoutUtil.Align(m_ChildAlignment, cross);
                if (main == 0) LayoutUtil.Place(c, pos, crossPos, mainSizes[i], cs);
                else LayoutUtil.Place(c, crossPos, pos, cs, mainSizes[i]);
                pos += mainSizes[i] + m_Spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override int MainAxis => 0;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override int MainAxis => 1;
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }
        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        [SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField] protected int m_ConstraintCount = 2;

        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }

        /// <summary>Columns for n children: fixed, from a fixed row count, or as many as fit the current width.</summary>
        private int Columns(int n, bool forPreferred)
        {
            if (n == 0) return 1;
            switch (m_Constraint)
            {
                case Constraint.FixedColumnCount: return m_ConstraintCount;
                case Constraint.FixedRowCount: return Mathf.Max(1, Mathf.CeilToInt(n / (float)m_ConstraintCount));
                default:
                    if (forPreferred) return Mathf.Max(1, Mathf.CeilToInt(Mathf.Sqrt(n)));
                    float w = rectTransform.rect.width - m_Padding.horizontal + m_Spacing.x;
                    return Mathf.Clamp(Mathf.FloorToInt(w / (m_CellSize.x + m_Spacing.x) + 0.001f), 1, n);
            }
        }

        internal override float PreferredSize(int axis)
        {
            int n = Children().Count;
            if (axis == 0)
            {
                int cols = Columns(n, true);
                return m_Padding.horizontal + cols * m_CellSize.x + Mathf.Max(0, cols - 1) * m_Spacing.x;
            }
            int columns = Columns(n, false);
            int rows = n == 0 ? 0 : Mathf.CeilToInt(n / (float)columns);
            return m_Padding.vertical + rows * m_CellSize.y + Mathf.Max(0, rows - 1) * m_Spacing.y;
        }

        internal override void Arrange()
        {
            var children = Children();
            if (children.Count == 0) return;
            int cols = Columns(children.Count, false);
            int rows = Mathf.CeilToInt(children.Count / (float)cols);
            var size = rectTransform.rect.size;
            float usedW = cols * m_CellSize.x + (cols - 1) * m_Spacing.x;
            float usedH = rows * m_CellSize.y + (rows - 1) * m_Spacing.y;
            float x0 = m_Padding.left + (size.x - m_Padding.horizontal - usedW) * LayoutUtil.Align(m_ChildAlignment, 0);
            float y0 = m_Padding.top + (size.y - m_Padding.vertical - usedH) * LayoutUtil.Align(m_ChildAlignment, 1);
            for (int i = 0; i < children.Count; i++)
            {
                // Always fills rows left to right from the top-left; Unity's startCorner and
                // startAxis settings have no counterpart in this stub.
                int col = i % cols, row = i / cols;
                LayoutUtil.Place(children[i], x0 + col * (m_CellSize.x + m_Spacing.x), y0 + row * (m_CellSize.y + m_Spacing.y), m_CellSize.x, m_CellSize.y);
            }
        }
    }

    /// <summary>Sizes its object to the preferred (or minimum) size of what it holds, once a frame.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; } }
        public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; } }

        internal void Fit()
        {
            var rt = transform as RectTransform;
            if (rt == null) return;
            FitAxis(rt, 0, m_HorizontalFit);
            FitAxis(rt, 1, m_VerticalFit);
        }

        private static void FitAxis(RectTransform rt, int axis, FitMode mode)
        {
            if (mode == FitMode.Unconstrained) return;
            float s = mode == FitMode.MinSize ? LayoutUtil.Min(rt, axis) : LayoutUtil.Preferred(rt, axis);
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, s);
        }

        protected virtual void LateUpdate()
        {
            var group = GetComponent<LayoutGroup>();
            if (group != null && group.isActiveAndEnabled) return; // the group fits it before arranging
            Fit();
        }
    }
}
