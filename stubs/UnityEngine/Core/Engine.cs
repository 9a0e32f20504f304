// Stand-in only: the engine's inner workings (object registry, messages by reflection, player loop,
// coroutines, destroys, Instantiate's deep clone, scene builds). Not an engine API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static bool buildingAsset;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<string, LoadSceneMode>> pendingLoads = new List<KeyValuePair<string, LoadSceneMode>>();
        internal static string activeScene;
        internal static bool inFrame, endOfFramePhase;
        static readonly HashSet<MethodInfo> initialisersRun = new HashSet<MethodInfo>();

        /// <summary>Hooks for code in this assembly written elsewhere (the UI stand-in): run after each scene build.</summary>
        internal static event Action SceneBuilt;

        static readonly HashSet<string> Tags = new HashSet<string>
        {
            "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController", "MainCanvas", "Main",
            "Enemy", "Obstacle", "Vehicle", "MainLight", "CoinWindow", "MainSpotlight", "Sticker", "OffscreenCamera",
            "OffscreenCanvas", "PauseResumer", "CaptureCamera", "AlbumPhotoTaker", "AutoScrollGuide", "UiParticleCamera", "Ball", "Debug",
        };

        /// <summary>
        /// Only the tags in the fixed set above are defined here, while in Unity the defined tags
        /// are the built-in ones plus those added in the project's tag settings.
        /// </summary>
        internal static void CheckTag(string tag)
        {
            if (tag == null || !Tags.Contains(tag)) throw new UnityException("Tag: " + tag + " is not defined.");
        }

        // ---------------------------------------------------------------- registry

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>Live scene objects in creation order (a snapshot).</summary>
        internal static List<GameObject> Objects()
        {
            var list = new List<GameObject>(objects.Count);
            foreach (var go in objects) if (!go.destroyed) list.Add(go);
            return list;
        }

        internal static object Construct(Type type) => Activator.CreateInstance(type, true);

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !c.m_gameObject.isAsset) behaviours.Add(mb);
            if (c.m_gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ReplaceWithRectTransform(GameObject go)
        {
            var old = go.m_transform;
            var rt = new RectTransform { m_gameObject = go };
            rt.m_localRotation = old.m_localRotation;
            rt.m_localScale = old.m_localScale;
            rt.m_parent = old.m_parent;
            if (!(old.m_parent is null)) { int i = old.m_parent.children.IndexOf(old); old.m_parent.children[i] = rt; }
            foreach (var ch in old.children) { ch.m_parent = rt; rt.children.Add(ch); }
            rt.localPosition = old.m_localPosition;
            go.components[go.components.IndexOf(old)] = rt;
            go.m_transform = rt;
            old.destroyed = true;
        }

        /// <summary>While a scene's scaffold is built, wakes wait until all its objects exist, as the
        /// objects of a scene file are all there before the first Awake.</summary>
        static List<Component> deferredWakes;

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (deferredWakes != null) { deferredWakes.Add(c); return; }
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Send(c, "Awake");
            }
            if (c.destroyed || !c.m_gameObject.activeInHierarchy) return;
            if (c is Behaviour b && b.m_enabled && !c.enabledState)
            {
                c.enabledState = true;
                if (c is MonoBehaviour) Send(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (!c.enabledState) return;
            c.enabledState = false;
            if (c is MonoBehaviour mb)
            {
                Send(c, "OnDisable");
            }
        }

        /// <summary>The object became active in the hierarchy: Awake/OnEnable on it and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var ch in go.m_transform.children.ToArray())
                if (ch.gameObject.m_active) Activate(ch.gameObject);
        }

        /// <summary>The object became inactive: OnDisable on it and its children; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb) StopAllCoroutines(mb);
            }
            foreach (var ch in go.m_transform.children.ToArray()) Deactivate(ch.gameObject);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (b.destroyed || b.m_gameObject == null || !b.m_gameObject.activeInHierarchy) return;
            if (b.m_enabled) Wake(b);
            else Disable(b);
        }

        internal static void ParentChanged(Transform t, bool wasActive)
        {
            var go = t.gameObject;
            if (go.isAsset) return;
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // This marks the root of the target's hierarchy, so passing a child keeps its whole
            // tree across loads. Unity applies DontDestroyOnLoad only to root objects and warns
            // when it is given a child.
            go.Root().dontDestroy = true;
        }

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A message method by name and parameter count, private and inherited ones included.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methodCache.TryGetValue(key, out var m)) return m;
            m = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == parameters && !mi.IsGenericMethodDefinition) { m = mi; break; }
                }
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return null;
        }

        internal static void Send(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message, 0);
            if (m == null) return;
            var r = Invoke(m, c, null);
            // Any message that returns an IEnumerator is run as a coroutine here. Unity does this
            // for Start but reports an error when Awake, Update, LateUpdate, FixedUpdate or OnGUI
            // returns an IEnumerator.
            if (r is IEnumerator e && c is MonoBehaviour mb && !mb.destroyed) StartCoroutine(mb, e);
        }

        internal static bool Send(Component c, string message, object arg)
        {
            var m = FindMethod(c.GetType(), message, 1);
            if (m == null) return false;
            var r = Invoke(m, c, new[] { arg });
            if (r is IEnumerator e && c is MonoBehaviour mb && !mb.destroyed) StartCoroutine(mb, e);
            return true;
        }

        /// <summary>Prints an exception thrown by game code with its stack, and goes on.</summary>
        internal static void Report(Exception e)
        {
            EngineHost.Out.WriteLine("exception: " + e);
            Application.RaiseLog(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
        }

        // ---------------------------------------------------------------- player loop

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.enabledState;

        static void Pass(string message)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (Runs(mb)) Send(mb, message);
            }
        }

        static void StartPass()
        {
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (var mb in behaviours.ToArray())
                {
                    if (mb.destroyed || mb.started || !mb.enabledState) continue;
                    mb.started = true;
                    any = true;
                    Send(mb, "Start");
                }
                if (!any) break;
            }
        }

        internal static void RunFrame()
        {
            inFrame = true;
            endOfFramePhase = false;
            Time.Step();
            StartPass();
            // FixedUpdate and the physics step run exactly once per frame here. Unity runs them
            // zero or more times per frame, as many times as the fixed timestep fits into the
            // elapsed time.
            Pass("FixedUpdate");
            Physics.Step();
            Pass("Update");
            CoroutinePass(false);
            Pass("LateUpdate");
            // OnGUI is sent once per frame with no event here. Unity calls it once for each GUI
            // event, which means at least a layout pass and a repaint pass per frame.
            Pass("OnGUI");
            endOfFramePhase = true;
            Compositor.RenderTargets();
            CoroutinePass(true);
            ProcessDestroys();
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            ProcessPendingLoads();
            Input.EndFrame();
            inFrame = false;
            endOfFramePhase = false;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy)
            {
                // The message is only printed to EngineHost.Out and does not reach Application's
                // log handlers, whereas Unity reports it as a logged error.
                EngineHost.Out.WriteLine("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static int NextFrame => Time.frameCount + 1;

        static void Step(Coroutine co)
        {
            co.waitFor = null; co.resumeTime = -1; co.endOfFrame = -1; co.resumeFrame = 0;
            for (int guard = 0; guard < 100000; guard++)
            {
                if (co.done) return;
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                var y = top.Current;
                switch (y)
                {
                    case null:
                        co.resumeFrame = NextFrame; return;
                    case WaitForSeconds w:
                        co.resumeTime = Time.time + w.seconds; co.resumeFrame = NextFrame; return;
                    case WaitForEndOfFrame _:
                        co.endOfFrame = inFrame && !endOfFramePhase ? Time.frameCount : NextFrame; return;
                    case Coroutine c:
                        if (c.done) continue;
                        co.waitFor = c; return;
                    case IEnumerator e:
                        co.stack.Push(e); continue;
                    default:
                        // Any other yielded value, such as a WaitForFixedUpdate, resumes at the
                        // next frame's Update pass. Unity would instead resume it after the fixed
                        // step it waits for.
                        co.resumeFrame = NextFrame; return;
                }
            }
        }

        static void CoroutinePass(bool endOfFrame)
        {
            int frame = Time.frameCount;
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                var o = co.owner;
                if (o.destroyed || o.m_gameObject == null || !o.m_gameObject.activeInHierarchy) { co.done = true; continue; }
                if (endOfFrame)
                {
                    if (co.endOfFrame >= 0 && co.endOfFrame <= frame) Step(co);
                    continue;
                }
                if (co.endOfFrame >= 0) continue;
                if (co.waitFor != null) { if (co.waitFor.done) Step(co); continue; }
                if (co.resumeTime >= 0) { if (Time.time >= co.resumeTime - 1e-5f && co.resumeFrame <= frame) Step(co); continue; }
                if (co.resumeFrame <= frame) Step(co);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        // ---------------------------------------------------------------- destroy

        internal static void RequestDestroy(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is Transform)
            {
                EngineHost.Out.WriteLine("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = new List<Object>(pendingDestroy);
                pendingDestroy.Clear();
                if (due.Count == 0) break;
                foreach (var o in due) if (Object.IsAlive(o)) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) DestroyGameObject(t.gameObject);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Deactivate(go);
            DestroyTree(go);
            var p = go.m_transform.m_parent;
            if (!(p is null)) p.children.Remove(go.m_transform);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (c is MonoBehaviour mb)
                {
                    StopAllCoroutines(mb);
                    if (c.awoken) Send(c, "OnDestroy");
                }
                c.destroyed = true;
            }
            foreach (var ch in go.m_transform.children.ToArray()) DestroyTree(ch.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Disable(c);
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                if (c.awoken) Send(c, "OnDestroy");
            }
            c.m_gameObject?.components.Remove(c);
            c.destroyed = true;
        }

        // ---------------------------------------------------------------- find

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var go in objects) if (!go.destroyed && go.m_name == name && go.activeInHierarchy) return go;
                return null;
            }
            bool rootOnly = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in objects)
            {
                if (go.destroyed || go.m_name != parts[0] || !go.activeInHierarchy) continue;
                if (rootOnly && !(go.m_transform.m_parent is null)) continue;
                var t = go.m_transform;
                for (int i = 1; i < parts.Length && !(t is null); i++)
                {
                    Transform next = null;
                    foreach (var ch in t.children) if (ch.gameObject.m_name == parts[i] && ch.gameObject.m_active) { next = ch; break; }
                    t = next;
                }
                if (!(t is null)) return t.gameObject;
            }
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        internal static List<Object> FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneGameObject(go, parent, worldSpace, position, rotation, null);
            if (original is Component c)
            {
                var map = new Dictionary<Object, Object>();
                var clone = CloneGameObject(c.gameObject, parent, worldSpace, position, rotation, map);
                return map[c];
            }
            var copy = original.CloneAsset();
            copy.m_name = original.m_name + "(Clone)";
            return copy;
        }

        static GameObject CloneGameObject(GameObject src, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            var root = CreateCopies(src, map);
            foreach (var kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, map);
            root.m_name = src.m_name + "(Clone)";
            bool active = src.m_active;
            root.m_active = false;
            if (position.HasValue)
            {
                if (!(parent is null)) root.m_transform.SetParent(parent, false);
                root.m_transform.position = position.Value;
                root.m_transform.rotation = rotation.Value;
            }
            else if (!(parent is null))
            {
                if (worldSpace)
                {
                    // keep the original's world values
                    var wp = src.m_transform.position; var wr = src.m_transform.rotation;
                    root.m_transform.SetParent(parent, false);
                    root.m_transform.position = wp; root.m_transform.rotation = wr;
                }
                else root.m_transform.SetParent(parent, false);
            }
            root.SetActive(active);
            return root;
        }

        static GameObject CreateCopies(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_name, src.m_transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.m_tag = src.m_tag;
            go.layer = src.layer;
            go.m_active = src.m_active;
            map[src] = go;
            CopyTransform(src.m_transform, go.m_transform);
            map[src.m_transform] = go.m_transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Construct(c.GetType());
                nc.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
                go.components.Add(nc);
                if (nc is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = nc;
            }
            foreach (var ch in src.m_transform.children)
            {
                var cc = CreateCopies(ch.gameObject, map);
                cc.m_transform.m_parent = go.m_transform;
                go.m_transform.children.Add(cc.m_transform);
            }
            return go;
        }

        static void CopyTransform(Transform s, Transform d)
        {
            d.m_localRotation = s.m_localRotation;
            d.m_localScale = s.m_localScale;
            if (s is RectTransform rs && d is RectTransform rd)
            {
                rd.m_anchorMin = rs.m_anchorMin; rd.m_anchorMax = rs.m_anchorMax; rd.m_pivot = rs.m_pivot;
                rd.m_sizeDelta = rs.m_sizeDelta; rd.m_anchoredPosition = rs.m_anchoredPosition; rd.m_z = rs.m_z;
            }
            else d.m_localPosition = s.m_localPosition;
        }

        static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Instantiate copies: the serialized ones (public or [SerializeField]) of game types,
        /// every field of engine (this assembly's) types; never the object model's own bookkeeping.</summary>
        internal static FieldInfo[] CopiedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Transform) && t != typeof(RectTransform); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    bool engine = f.DeclaringType.Assembly == EngineAssembly;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    list.Add(f);
                }
            }
            fs = list.ToArray();
            fieldCache[type] = fs;
            return fs;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in CopiedFields(src.GetType()))
            {
                if (TryCopyValue(f.GetValue(src), f.FieldType, map, 0, out var v)) f.SetValue(dst, v);
            }
        }

        static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType) if (t.FullName == "UnityEngine.Events.UnityEventBase") return true;
            return false;
        }

        static bool TryCopyValue(object value, Type fieldType, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A null field stays null in the clone. Unity's serializer does not keep null for a
            // field of a custom serializable class and gives the clone a fresh instance of it.
            if (value == null) return !IsUnityEvent(fieldType) && !typeof(Delegate).IsAssignableFrom(fieldType) ? true : false;
            var t = value.GetType();
            if (t.IsValueType || value is string) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out var m)) result = m;
                return true;
            }
            // A UnityEvent field is left as the clone's constructor made it, so persistent
            // listeners set on the original do not carry over. Unity serializes UnityEvents and
            // copies their listeners to the clone.
            if (value is Delegate || IsUnityEvent(t) || depth > 8) return false;
            if (value is Array arr)
            {
                var et = t.GetElementType();
                var na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    if (TryCopyValue(arr.GetValue(i), et, map, depth + 1, out var ev)) na.SetValue(ev, i);
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value)
                    nl.Add(TryCopyValue(item, et, map, depth + 1, out var ev) ? ev : null);
                result = nl;
                return true;
            }
            if (t.IsSerializable && !t.IsGenericType && !(value is IDictionary))
            {
                object copy;
                try { copy = Activator.CreateInstance(t, true); }
                catch { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
                foreach (var f in CopiedFields(t))
                    if (TryCopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out var fv)) f.SetValue(copy, fv);
                result = copy;
                return true;
            }
            return false;
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestLoad(string name, LoadSceneMode mode)
        {
            if (EngineHost.SceneTable == null || EngineHost.SceneTable(name) == null)
            {
                EngineHost.Out.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pendingLoads.Add(new KeyValuePair<string, LoadSceneMode>(name, mode));
        }

        internal static void ProcessPendingLoads()
        {
            for (int guard = 0; guard < 20 && pendingLoads.Count > 0; guard++)
            {
                var kv = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                BuildScene(kv.Key, kv.Value == LoadSceneMode.Additive);
            }
        }

        internal static void BuildScene(string name, bool additive)
        {
            var def = EngineHost.SceneTable?.Invoke(name);
            if (def == null)
            {
                EngineHost.Out.WriteLine("Scene '" + name + "' couldn't be loaded.");
                return;
            }
            if (!additive)
            {
                foreach (var go in Objects())
                    if (go.m_transform.m_parent is null && !go.dontDestroy) DestroyNow(go);
                pendingDestroy.RemoveAll(o => !Object.IsAlive(o));
                objects.RemoveAll(g => g.destroyed);
                activeScene = name;
                Time.m_levelTime = 0;
            }
            EngineHost.Out.WriteLine("scene: " + name);
            if (!additive) BuildScaffold();
            var outerWakes = deferredWakes;
            deferredWakes = new List<Component>();
            try { def.Scaffold?.Invoke(); } catch (Exception e) { Report(e); }
            var wakes = deferredWakes;
            deferredWakes = outerWakes;
            foreach (var c in wakes)
                if (!c.destroyed && c.m_gameObject.activeInHierarchy) Wake(c);
            if (def.Driver != null)
            {
                var go = new GameObject(def.Driver.Name);
                go.m_tag = "Main";
                go.m_active = false;
                var driver = (MonoBehaviour)go.AddComponent(def.Driver);
                Placeholders(driver);
                try { def.Configure?.Invoke(driver); } catch (Exception e) { Report(e); }
                go.SetActive(true);
            }
            SceneBuilt?.Invoke();
            SceneManager.RaiseLoaded(name, additive);
        }

        static Type EngineType(string fullName) => EngineAssembly.GetType(fullName);

        /// <summary>A camera tagged MainCamera, a Canvas tagged MainCanvas (640 x 1136) and an EventSystem.</summary>
        static void BuildScaffold()
        {
            var cam = new GameObject("Main Camera");
            cam.m_tag = "MainCamera";
            cam.m_transform.m_localPosition = new Vector3(0, 0, -10);
            var c = cam.AddComponent<Camera>();
            c.orthographic = true;

            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.m_tag = "MainCanvas";
            canvas.layer = 5;
            var rt = (RectTransform)canvas.m_transform;
            rt.m_anchorMin = Vector2.zero; rt.m_anchorMax = Vector2.zero;
            rt.m_sizeDelta = new Vector2(Screen.Width, Screen.Height);
            rt.m_anchoredPosition = new Vector2(Screen.Width / 2f, Screen.Height / 2f);
            foreach (var n in new[] { "UnityEngine.Canvas", "UnityEngine.UI.CanvasScaler", "UnityEngine.UI.GraphicRaycaster" })
            {
                var t = EngineType(n);
                if (t != null) canvas.AddComponent(t);
            }
            var es = EngineType("UnityEngine.EventSystems.EventSystem");
            if (es != null)
            {
                var esGo = new GameObject("EventSystem");
                esGo.AddComponent(es);
                var im = EngineType("UnityEngine.EventSystems.StandaloneInputModule");
                if (im != null) esGo.AddComponent(im);
            }
        }

        static bool IsUiType(Type t)
        {
            if (t == typeof(RectTransform)) return true;
            for (var b = t; b != null; b = b.BaseType)
                if (b.FullName == "UnityEngine.EventSystems.UIBehaviour" || b.Namespace == "UnityEngine.UI") return true;
            return false;
        }

        internal static GameObject MainCanvas()
        {
            foreach (var go in objects) if (!go.destroyed && go.m_tag == "MainCanvas") return go;
            return null;
        }

        /// <summary>Blank objects for the driver's serialized reference fields that nothing set.</summary>
        static void Placeholders(MonoBehaviour driver)
        {
            for (var t = driver.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t.Assembly == EngineAssembly) break;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    var ft = f.FieldType;
                    if (!typeof(Object).IsAssignableFrom(ft)) continue;
                    // Only fields that are null or hold a destroyed object get a blank. In Unity
                    // an unassigned serialized reference stays null, so code reading these fields
                    // sees a live object here where Unity would give null.
                    if (Object.IsAlive(f.GetValue(driver) as Object)) continue;
                    Object blank = null;
                    try { blank = Placeholder(ft, f.Name); } catch (Exception e) { Report(e); }
                    if (blank != null) f.SetValue(driver, blank);
                }
            }
        }

        internal static Object Placeholder(Type ft, string name)
        {
            if (ft == typeof(GameObject)) return new GameObject(name);
            if (ft == typeof(Texture) || ft == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
            if (ft == typeof(Sprite)) return Sprite.Blank(name);
            if (ft == typeof(Material)) return new Material((Shader)null) { name = name };
            if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
            {
                bool ui = IsUiType(ft);
                var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                if (ui) { var canvas = MainCanvas(); if (canvas != null) go.m_transform.SetParent(canvas.m_transform, false); }
                if (ft == typeof(Transform) || ft == typeof(RectTransform)) return go.m_transform;
                return go.AddComponent(ft);
            }
            return null;
        }

        // ---------------------------------------------------------------- start / reset

        internal static void RunInitialisers(RuntimeInitializeLoadType when)
        {
            var entry = Assembly.GetEntryAssembly();
            if (entry != null)
                foreach (var an in entry.GetReferencedAssemblies())
                    try { Assembly.Load(an); } catch { }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                if (asm != EngineAssembly && !asm.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in types)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a == null || initialisersRun.Contains(m)) continue;
                        // Every load type other than AfterSceneLoad counts as "before the scene"
                        // here, with no order among them. Unity runs SubsystemRegistration,
                        // AfterAssembliesLoaded, BeforeSplashScreen and BeforeSceneLoad as
                        // separate steps, in that order.
                        bool before = a.loadType != RuntimeInitializeLoadType.AfterSceneLoad;
                        if (before != (when != RuntimeInitializeLoadType.AfterSceneLoad)) continue;
                        initialisersRun.Add(m);
                        Invoke(m, null, null);
                    }
                }
            }
        }

        internal static void Reset()
        {
            // Objects made while the sweep runs OnDisable/OnDestroy (a singleton fetched by a closing
            // dialog's handler) are destroyed by further passes, so none outlives the reset.
            for (int pass = 0; pass < 10 && Objects().Count > 0; pass++)
                foreach (var go in Objects()) if (pass > 0 || go.m_transform.m_parent is null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            activeScene = null;
            deferredWakes = null;
            inFrame = endOfFramePhase = false;
            Time.Reset();
            Input.Reset();
            EngineHost.pointerOverUI = false;
            PlayerPrefs.Forget();
            Resources.ClearCache();
            Physics.Reset();
            RenderTexture.active = null;
        }
    }
}
