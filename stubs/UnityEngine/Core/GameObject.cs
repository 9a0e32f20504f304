// Stand-in for the engine's GameObject: name, tag, layer, activity, components, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_transform;
        internal bool m_active = true;
        internal bool isAsset;            // a prefab loaded from Resources: not in any scene, never run
        internal bool dontDestroy;        // DontDestroyOnLoad (set on the root)
        internal string m_tag = "Untagged";
        int m_layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            m_name = name ?? "";
            bool rect = false;
            foreach (var t in components) if (t == typeof(RectTransform)) rect = true;
            isAsset = Engine.buildingAsset;
            var tr = rect ? new RectTransform() : new Transform();
            tr.m_gameObject = this;
            m_transform = tr;
            this.components.Add(tr);
            if (!isAsset) Engine.Register(this);
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        /// <summary>
        /// Any int is stored as the layer in this stub. Unity accepts only layers 0 to 31 and logs
        /// an error for any other value.
        /// </summary>
        public int layer { get => m_layer; set => m_layer = value; }
        public string tag
        {
            get => m_tag;
            set { Engine.CheckTag(value); m_tag = value; }
        }
        public bool CompareTag(string tag) => m_tag == tag;
        public bool activeSelf => m_active;
        public bool activeInHierarchy => !isAsset && !destroyed && m_active && (m_transform.parent is null || m_transform.parent.gameObject.activeInHierarchy);

        internal GameObject Root()
        {
            var t = m_transform;
            while (!(t.parent is null)) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Activates or deactivates the object (OnEnable/OnDisable on it and its children).</summary>
        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool before = activeInHierarchy;
            m_active = value;
            bool after = activeInHierarchy;
            if (!before && after) Engine.Activate(this);
            else if (before && !after) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (type == typeof(Transform)) return m_transform;
            if (type == typeof(RectTransform))
            {
                if (m_transform is RectTransform rt0) return rt0;
                Engine.ReplaceWithRectTransform(this);
                return m_transform;
            }
            if (type.IsAbstract) throw new ArgumentException("Cannot add component of abstract type " + type.FullName);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            }
            var c = (Component)Engine.Construct(type);
            c.m_gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, true);
            return list.Count > 0 ? list[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive, false);
            return list.ToArray();
        }

        static bool Collect<T>(GameObject go, List<T> list, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return false;
            if (!includeInactive && go.isAsset && !go.m_active) return false;
            foreach (var c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                    if (firstOnly) return true;
                }
            }
            foreach (var child in go.m_transform.children)
            {
                if (Collect(child.gameObject, list, includeInactive, firstOnly) && firstOnly) return true;
            }
            return false;
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = m_transform; !(t is null); t = t.parent)
            {
                var go = t.gameObject;
                if (!includeInactive && !go.activeInHierarchy && !go.isAsset) continue;
                var c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Calls the named method on every component of the object that has it.</summary>
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, 1) ?? Engine.FindMethod(c.GetType(), methodName, 0);
                if (m == null) continue;
                found = true;
                Engine.Invoke(m, c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                EngineHost.Out.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object by name, or by path "parent/child".</summary>
        public static GameObject Find(string name) => Engine.FindGameObject(name);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject FindWithTag(string tag)
        {
            Engine.CheckTag(tag);
            foreach (var go in Engine.Objects()) if (go.m_tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            Engine.CheckTag(tag);
            var list = new List<GameObject>();
            foreach (var go in Engine.Objects()) if (go.m_tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        /// <summary>
        /// Here only the cube gets a collider, a BoxCollider, and each primitive's mesh is an empty
        /// Mesh carrying the type's name. Unity builds real geometry for every primitive and gives
        /// each one a collider: SphereCollider for the sphere, CapsuleCollider for the capsule and
        /// cylinder, BoxCollider for the cube, and MeshCollider for the plane and quad.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            return go;
        }
    }
}
