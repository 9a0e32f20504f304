// Stand-in for UnityEngine.UI.ScrollRect: content moved by drags (OnBeginDrag/OnDrag/OnEndDrag),
// a plain inertia that slows the release velocity, bounds kept for Clamped/Elastic movement, and
// onValueChanged with the normalized position whenever the content has moved (checked in LateUpdate).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only drags move the content here; Unity's ScrollRect also scrolls with the mouse wheel
    /// through IScrollHandler.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        /// <summary>
        /// Stored only; unlike Unity, this stub neither updates these scrollbars' value and size
        /// nor scrolls when they move.
        /// </summary>
        [SerializeField] private Scrollbar m_HorizontalScrollbar;
        [SerializeField] private Scrollbar m_VerticalScrollbar;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        private Vector2 m_Velocity;
        private bool m_Dragging;
        private Vector2 m_PointerStartLocal;
        private Vector2 m_ContentStartPosition;
        private Vector2 m_PrevPosition;
        private bool m_HasPrev;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        public ScrollRectEvent onValueChanged
        {
            get { if (m_OnValueChanged == null) m_OnValueChanged = new ScrollRectEvent(); return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

        /// <summary>Content and view rects in the view's local space.</summary>
        private void Bounds(out Rect view, out Rect contentRect)
        {
            var vr = viewRect;
            view = vr.rect;
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
            foreach (var c in corners)
            {
                Vector2 p = vr.InverseTransformPoint(c);
                min = Vector2.Min(min, p);
                max = Vector2.Max(max, p);
            }
            contentRect = new Rect(min, max - min);
        }

        private static float Normalized(float viewMin, float viewSize, float contentMin, float contentSize)
        {
            float room = contentSize - viewSize;
            // Gives 0 or 1 only when the sizes are nearly equal, and smaller content divides by a
            // negative room; Unity returns 0 or 1 whenever the content is no larger than the view.
            if (Mathf.Abs(room) < 0.001f) return viewMin > contentMin ? 1 : 0;
            return (viewMin - contentMin) / room;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                if (m_Content == null) return 0;
                Bounds(out var v, out var c);
                return Normalized(v.xMin, v.width, c.xMin, c.width);
            }
            set { SetNormalized(0, value); }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                if (m_Content == null) return 0;
                Bounds(out var v, out var c);
                return Normalized(v.yMin, v.height, c.yMin, c.height);
            }
            set { SetNormalized(1, value); }
        }

        private void SetNormalized(int axis, float value)
        {
            if (m_Content == null) return;
            Bounds(out var v, out var c);
            float room = (axis == 0 ? c.width - v.width : c.height - v.height);
            float contentMin = (axis == 0 ? v.xMin : v.yMin) - value * room;
            float shift = contentMin - (axis == 0 ? c.xMin : c.yMin);
            var pos = m_Content.anchoredPosition;
            pos[axis] += shift;
            // Unity also sets the velocity on that axis to zero here; this stub leaves any inertia
            // running.
            m_Content.anchoredPosition = pos;
        }

        /// <summary>How far the content must move so that it covers the view as Clamped/Elastic want.</summary>
        private Vector2 Offset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted || m_Content == null) return offset;
            Bounds(out var v, out var c);
            c.position += delta;
            for (int axis = 0; axis < 2; axis++)
            {
                if (axis == 0 ? !m_Horizontal : !m_Vertical) continue;
                float cMin = c.min[axis], cMax = c.max[axis], vMin = v.min[axis], vMax = v.max[axis];
                if (cMax - cMin < vMax - vMin)
                {
                    // Smaller content sticks to the view's top (vertical) or left (horizontal).
                    float d = axis == 0 ? vMin - cMin : vMax - cMax;
                    // Unity places smaller content by the content's pivot (a pivot of 0.5 centres
                    // it) rather than always at the top or left.
                    offset[axis] = d;
                }
                else if (cMin > vMin) offset[axis] = vMin - cMin;
                else if (cMax < vMax) offset[axis] = vMax - cMax;
            }
            return offset;
        }

        private Vector2 LocalCursor(PointerEventData e)
        {
            return viewRect.InverseTransformPoint(new Vector3(e.position.x, e.position.y, 0));
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            m_PointerStartLocal = LocalCursor(eventData);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Velocity = Vector2.zero;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            var delta = LocalCursor(eventData) - m_PointerStartLocal;
            var target = m_ContentStartPosition + delta;
            var move = target - m_Content.anchoredPosition;
            if (!m_Horizontal) move.x = 0;
            if (!m_Vertical) move.y = 0;
            var offset = Offset(move);
            if (m_MovementType == MovementType.Clamped) move += offset;
            else if (m_MovementType == MovementType.Elastic)
            {
                // Past the edge the content follows the finger only half way.
                move += offset * 0.5f;
            }
            // Unity's elastic drag uses a rubber-band curve whose resistance grows with the
            // overshoot relative to the view size, not a fixed half.
            m_Content.anchoredPosition += move;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null) return;
            float dt = Time.unscaledDeltaTime;
            var pos = m_Content.anchoredPosition;
            if (!m_Dragging && dt > 0)
            {
                var offset = Offset(Vector2.zero);
                var step = Vector2.zero;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (m_MovementType == MovementType.Elastic && offset[axis] != 0)
                    {
                        // Springs back over about the elasticity time.
                        float k = Mathf.Clamp01(dt / Mathf.Max(m_Elasticity, dt));
                        // Unity eases back with Mathf.SmoothDamp, using elasticity as the
                        // smoothing time, rather than this fixed fraction each frame.
                        step[axis] = Mathf.Abs(offset[axis]) < 0.5f ? offset[axis] : offset[axis] * k;
                        m_Velocity[axis] = 0;
                    }
                    else if (m_Inertia)
                    {
                        m_Velocity[axis] *= Mathf.Pow(m_DecelerationRate, dt);
                        if (Mathf.Abs(m_Velocity[axis]) < 1) m_Velocity[axis] = 0;
                        step[axis] = m_Velocity[axis] * dt;
                    }
                    else m_Velocity[axis] = 0;
                }
                if (!m_Horizontal) step.x = 0;
                if (!m_Vertical) step.y = 0;
                if (step != Vector2.zero)
                {
                    if (m_MovementType == MovementType.Clamped) step += Offset(step);
                    m_Content.anchoredPosition = pos + step;
                }
            }
            else if (m_Dragging && m_Inertia && dt > 0 && m_HasPrev)
            {
                var now = (m_Content.anchoredPosition - m_PrevPosition) / dt;
                m_Velocity = Vector2.Lerp(m_Velocity, now, dt * 10);
            }

            var current = m_Content.anchoredPosition;
            // Fires only when the anchored position changes; Unity also fires when the content or
            // view bounds change size.
            if (!m_HasPrev || !current.Equals(m_PrevPosition))
            {
                bool moved = m_HasPrev;
                m_PrevPosition = current;
                m_HasPrev = true;
                if (moved) onValueChanged.Invoke(normalizedPosition);
            }
        }
    }
}
