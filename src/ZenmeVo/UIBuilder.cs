/*
 * A configurable factory for a UI GameObject with a RectTransform. Setters record values and set
 * matching enable flags; Show instantiates the prefab (or an empty UI prefab), applies only the
 * flagged settings, then builds each child builder under the new object. Settings persist after
 * Show, so a reused builder needs only the changed values set again, and each further Show makes a
 * new instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo {
    public class UIBuilder {
        protected GameObject prefab;

        protected bool enablePosition;
        protected Vector2 position;

        protected bool enableSize;
        protected Vector2 size;

        protected bool enablePivot;
        protected Vector2 pivot;

        protected bool enableAnchorMin;
        protected Vector2 anchorMin;

        protected bool enableAnchorMax;
        protected Vector2 anchorMax;

        protected bool enableScale;
        protected Vector2 scale;

        protected bool enableOffset;
        protected float offsetLeft;
        protected float offsetRight;
        protected float offsetTop;
        protected float offsetBottom;

        protected Transform parent;

        protected List<UIBuilder> children;
        protected string objectName;
        protected string tag;

        protected bool active;

        protected Vector3 rotation;
        protected bool enableRotation;

        /// <summary>
        /// Holds the latest object made by Show and is overwritten on every call. UIListBuilder
        /// also uses it to tell whether its view already exists.
        /// </summary>
        protected GameObject go;

        /// <summary>
        /// The children list is created here, so child methods work on any instance. Objects start
        /// active unless SetActive(false) is called.
        /// </summary>
        public UIBuilder(GameObject prefab = null) {
            Init(prefab);
            active = true;
            children = new List<UIBuilder>();
        }

        public void SetName(string s) {
            this.objectName = s;
        }

        public void SetTag(string tag) {
            this.tag = tag;
        }

        protected void Init(GameObject prefab = null) {
            this.prefab = prefab;
        }

        public void SetParent(Transform parent) {
            this.parent = parent;
        }

        public void SetParent(GameObject go) {
            SetParent(go.transform);
        }

        public void SetParent(Component component) {
            SetParent(component.gameObject.transform);
        }

        public void SetChild(UIBuilder child) {
            children.Add(child);
        }

        public void RemoveChild(UIBuilder child) {
            children.Remove(child);
        }

        public void RemoveChild(int index) {
            children.RemoveAt(index);
        }

        public UIBuilder GetChild(int index) {
            return children[index];
        }

        public int GetChildCount() {
            return children.Count;
        }

        public void SetPosition(float x, float y) {
            SetPosition(new Vector2(x, y));
        }

        public void SetPosition(Vector2 position) {
            this.enablePosition = true;
            this.position = position;
        }

        public void SetSize(float w, float h) {
            SetSize(new Vector2(w, h));
        }

        public void SetSize(Vector2 size) {
            this.enableSize = true;
            this.size = size;
        }

        /// <summary>
        /// Returns 0 when no size was set; it never reads the size of a created object.
        /// </summary>
        public float GetWidth() {
            return enableSize ? size.x : 0;
        }

        public float GetHeight() {
            return enableSize ? size.y : 0;
        }

        public void SetPivot(float x, float y) {
            SetPivot(new Vector2(x, y));
        }

        /// <summary>
        /// A negative component takes the current anchorMax value on that axis. This lets the
        /// one-axis origin helpers leave the other axis where an earlier call put it.
        /// </summary>
        public void SetPivot(Vector2 pivot) {
            this.enablePivot = true;
            if(pivot.x < 0) pivot.x = anchorMax.x;
            if(pivot.y < 0) pivot.y = anchorMax.y;
            this.pivot = pivot;
        }

        public void SetAnchor(float x, float y) {
            SetAnchor(new Vector2(x, y));
        }

        public void SetAnchor(Vector2 anchor) {
            SetAnchorMin(anchor);
            SetAnchorMax(anchor);
        }

        public void SetAnchorMin(float x, float y) {
            SetAnchorMin(new Vector2(x, y));
        }

        ///<summary>
        ///<para>-1: Auto</para>
        ///<para>0: Left, Bottom</para>
        ///<para>0.5: Center</para>
        ///<para>1: Right, Top</para>
        ///</summary>
        public void SetAnchorMin(Vector2 anchor) {
            // Negative components fall back to anchorMax, not anchorMin, so the value last stored
            // in anchorMax for that axis is reused.
            this.enableAnchorMin = true;
            if(anchor.x < 0) anchor.x = anchorMax.x;
            if(anchor.y < 0) anchor.y = anchorMax.y;
            this.anchorMin = anchor;
        }

        public void SetAnchorMax(float x, float y) {
            SetAnchorMax(new Vector2(x, y));
        }

        ///<summary>
        ///<para>-1: Auto</para>
        ///<para>0: Left, Bottom</para>
        ///<para>0.5: Center</para>
        ///<para>1: Right, Top</para>
        ///</summary>
        public void SetAnchorMax(Vector2 anchor) {
            this.enableAnchorMax = true;
            if(anchor.x < 0) anchor.x = this.anchorMax.x;
            if(anchor.y < 0) anchor.y = this.anchorMax.y;
            this.anchorMax = anchor;
        }

        public void SetOffset(float l, float t, float r, float b) {
            this.enableOffset = true;
            offsetLeft = l;
            offsetTop = t;
            offsetRight = r;
            offsetBottom = b;
        }

        /// <summary>
        /// The order of calls matters, because the second helper reads the anchorMax set by the
        /// first. For UpperRight, SetOriginToTop sets pivot and both anchors to (anchorMax.x, 1);
        /// SetOriginToRight then turns all three into (1, 1).
        /// </summary>
        public void SetOrigin(TextAnchor anchor) {
            switch(anchor) {
                case TextAnchor.UpperLeft:
                    SetOriginToTop();
                    SetOriginToLeft();
                    break;
                case TextAnchor.UpperCenter:
                    SetOriginToTop();
                    SetOriginToCenterX();
                    break;
                case TextAnchor.UpperRight:
                    SetOriginToTop();
                    SetOriginToRight();
                    break;
                case TextAnchor.MiddleLeft:
                    SetOriginToCenterY();
                    SetOriginToLeft();
                    break;
                case TextAnchor.MiddleCenter:
                    SetOriginToCenterY();
                    SetOriginToCenterX();
                    break;
                case TextAnchor.MiddleRight:
                    SetOriginToCenterY();
                    SetOriginToRight();
                    break;
                case TextAnchor.LowerLeft:
                    SetOriginToBottom();
                    SetOriginToLeft();
                    break;
                case TextAnchor.LowerCenter:
                    SetOriginToBottom();
                    SetOriginToCenterX();
                    break;
                case TextAnchor.LowerRight:
                    SetOriginToBottom();
                    SetOriginToRight();
                    break;
            }
        }

        /// <summary>
        /// The -1 on y keeps whatever vertical anchor was set earlier, as in SetOrigin.
        /// </summary>
        public void SetOriginToLeft() {
            SetPivot(0, -1);
            SetAnchorMin(0, -1);
            SetAnchorMax(0, -1);
        }

        public void SetOriginToRight() {
            SetPivot(1, -1);
            SetAnchorMin(1, -1);
            SetAnchorMax(1, -1);
        }

        public void SetOriginToTop() {
            SetPivot(-1, 1);
            SetAnchorMin(-1, 1);
            SetAnchorMax(-1, 1);
        }

        public void SetOriginToBottom() {
            SetPivot(-1, 0);
            SetAnchorMin(-1, 0);
            SetAnchorMax(-1, 0);
        }

        public void SetOriginToCenterX() {
            SetPivot(0.5f, -1);
            SetAnchorMin(0.5f, -1);
            SetAnchorMax(0.5f, -1);
        }

        public void SetOriginToCenterY() {
            SetPivot(-1, 0.5f);
            SetAnchorMin(-1, 0.5f);
            SetAnchorMax(-1, 0.5f);
        }

        public void SetScale(float w, float h) {
            SetScale(new Vector2(w, h));
        }

        public void SetScale(Vector2 scale) {
            this.enableScale = true;
            this.scale = scale;
        }

        public void SetRotation(float x, float y, float z) {
            SetRotation(new Vector3(x, y, z));
        }

        public void SetRotation(Vector3 v) {
            this.enableRotation = true;
            this.rotation = v;
        }

        public void SetActive(bool active = true) {
            this.active = active;
        }

        /// <summary>
        /// Applies only the settings whose enable flag is set, so any unset property keeps the
        /// prefab's value.
        /// </summary>
        protected void InitTransform(GameObject obj) {
            //name
            if(this.objectName != null) obj.name = this.objectName;

            //parent
            if(parent != obj.transform.parent) {
                // This runs only when the stored parent differs from the object's current parent,
                // e.g. when a derived builder reapplies settings to an existing object after
                // SetParent. A null parent falls back to the main canvas.
                if(parent == null) parent = Util.GetMainCanvas().transform;
                // Passing false keeps the local position, size and anchors instead of preserving
                // world placement.
                obj.transform.SetParent(parent, false);
            }

            if(tag != null) obj.tag = tag;

            // Assumes the object has a RectTransform. Pivot and anchors are set before size and
            // position, because sizeDelta and anchoredPosition are measured relative to them.
            var rect = obj.GetComponent<RectTransform>();
            if(enablePivot) rect.pivot = pivot;

            if(enableAnchorMin) rect.anchorMin = anchorMin;
            if(enableAnchorMax) rect.anchorMax = anchorMax;

            if(enableOffset) {
                rect.offsetMin = new Vector2(offsetLeft, offsetBottom);
                rect.offsetMax = new Vector2(offsetRight, offsetTop);
            }

            // This is set after the offsets, so when both are enabled the explicit size replaces
            // the size the offsets implied.
            if(enableSize) rect.sizeDelta = size;
            if(enablePosition) rect.anchoredPosition = position;
            if(enableScale) rect.localScale = scale;

            if(enableRotation) rect.localEulerAngles = rotation;
        }

        /// <summary>
        /// Each child builder is re-parented to the new object before its Show, so a child builder
        /// follows the latest parent; null entries are skipped.
        /// </summary>
        protected void CreateChildren(GameObject parent) {
            for(var i = 0; i < children.Count; i++) {
                if(children[i] == null) continue;
                children[i].SetParent(parent);
                children[i].Show();
            }
        }

        /// <summary>
        /// The prefab and parent defaults are written back into the fields, so later Shows reuse
        /// them. The copy is instantiated under parent without keeping world placement, and it is
        /// deactivated before settings and children are applied.
        /// </summary>
        public virtual GameObject Show() {
            if(prefab == null) prefab = ResourceManager.GetPrefab("prefabs/ui/EmptyUi");
            if(parent == null) parent = Util.GetMainCanvas().transform;
            go = GameObject.Instantiate(prefab, parent, false);
            if(!active) go.SetActive(false);
            InitTransform(go);
            CreateChildren(go);

            //setParentがCanvas以外の時、親の"Clickable"レイヤーを継承する。
            if(((Component)parent).gameObject.layer == 8) go.layer = 8;
            return go;
        }

        /// <summary>
        /// Calls the virtual Show, so a derived override runs, then returns component T of the
        /// created object, or null when the object lacks one.
        /// </summary>
        public T Show<T>() where T : Component {
            Show();
            if(go == null) return null;
            return go.GetComponent<T>();
        }
    }
}
