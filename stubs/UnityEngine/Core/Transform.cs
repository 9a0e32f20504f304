// Stand-in for the engine's Transform and RectTransform: a real hierarchy with sibling order, local and
// world position/rotation/scale, and RectTransform rects from anchors, pivot and sizeDelta.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps parent and child links, sibling order and local position, rotation and scale, and
    /// derives world values by walking up the parents; RectTransform derives its rect and local
    /// position from the parent's rect, its anchors, pivot and sizeDelta.
    /// </summary>
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public virtual Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent is null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the scales per axis up the chain and ignores every parent's rotation, so
        /// under a rotated parent with unequal scale it differs from Unity, whose lossyScale takes
        /// that rotation into account; SetParent's kept world scale follows it.
        /// </summary>
        public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = m_localRotation * Vector3.Scale(m_localScale, p) + localPosition;
            return m_parent is null ? local : m_parent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(m_parent is null)) p = m_parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(m_localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value, true);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>Reparents; worldPositionStays keeps the world values, else the local ones.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent)) return;
            for (var t = p; !(t is null); t = t.m_parent)
                if (ReferenceEquals(t, this)) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 wp = default, ws = default; Quaternion wr = default;
            if (worldPositionStays) { wp = position; wr = rotation; ws = lossyScale; }
            m_parent?.children.Remove(this);
            m_parent = p;
            if (!(p is null)) p.children.Add(this);
            if (worldPositionStays)
            {
                rotation = wr;
                var ps = p is null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                position = wp;
            }
            Engine.ParentChanged(this, wasActive);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, unlike Unity, which orders root objects among
            // the others in their scene.
            if (m_parent is null) return;
            var list = m_parent.children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }
        public bool IsChildOf(Transform p) { for (var t = this; !(t is null); t = t.m_parent) if (ReferenceEquals(t, p)) return true; return false; }

        /// <summary>A direct child by name, or a path "a/b"; inactive children too.</summary>
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in cur.children) if (c.gameObject.name == part) { next = c; break; }
                if (next is null) return null;
                cur = next;
            }
            return cur;
        }

        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 t, Space space) { position = position + (space == Space.World ? t : TransformDirection(t)); }

        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 euler, Space space)
        {
            var q = Quaternion.Euler(euler);
            if (space == Space.Self) m_localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    /// <summary>The transform of every UI object: a rect from anchors, pivot and sizeDelta in the parent's rect.</summary>
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f), m_pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_sizeDelta = new Vector2(100, 100), m_anchoredPosition;
        internal float m_z;

        internal RectTransform() { }

        public Vector2 anchorMin { get => m_anchorMin; set => m_anchorMin = value; }
        public Vector2 anchorMax { get => m_anchorMax; set => m_anchorMax = value; }
        public Vector2 pivot { get => m_pivot; set => m_pivot = value; }
        public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
        public Vector2 anchoredPosition { get => m_anchoredPosition; set => m_anchoredPosition = value; }

        Rect ParentRect => m_parent is RectTransform prt ? prt.rect : new Rect(0, 0, 0, 0);

        /// <summary>The anchor reference point in the parent's local space.</summary>
        Vector2 AnchorReference()
        {
            if (!(m_parent is RectTransform prt)) return Vector2.zero;
            var pr = prt.rect;
            return new Vector2(pr.x + pr.width * (m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x),
                               pr.y + pr.height * (m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y));
        }

        public override Vector3 localPosition
        {
            get { var r = AnchorReference() + m_anchoredPosition; return new Vector3(r.x, r.y, m_z); }
            set { m_anchoredPosition = (Vector2)value - AnchorReference(); m_z = value.z; }
        }

        public Rect rect
        {
            get
            {
                var size = m_sizeDelta;
                if (m_parent is RectTransform prt)
                {
                    var ps = prt.rect.size;
                    size += Vector2.Scale(ps, m_anchorMax - m_anchorMin);
                }
                return new Rect(-m_pivot.x * size.x, -m_pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get => m_anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot);
            set
            {
                var offset = value - offsetMin;
                m_sizeDelta -= offset;
                m_anchoredPosition += Vector2.Scale(offset, Vector2.one - m_pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => m_anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot);
            set
            {
                var offset = value - offsetMax;
                m_sizeDelta += offset;
                m_anchoredPosition += Vector2.Scale(offset, m_pivot);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var ps = ParentRect.size;
            var sd = m_sizeDelta;
            sd[i] = size - ps[i] * (m_anchorMax[i] - m_anchorMin[i]);
            m_sizeDelta = sd;
        }

        /// <summary>The rect's corners in world space: lower-left, upper-left, upper-right, lower-right.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // An array shorter than four throws IndexOutOfRangeException here, whereas Unity logs
            // an error and leaves the array as it is.
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }
}
