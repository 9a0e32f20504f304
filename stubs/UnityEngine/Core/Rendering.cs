// Stand-in for the engine's camera and rendering types: Camera (orthographic mapping, offscreen canvas
// composition into a RenderTexture), Light, RenderSettings, Renderer, MeshRenderer, SpriteRenderer,
// MeshFilter, Mesh, Material, Shader, GL, GeometryUtility, ParticleSystem, Animator and audio (state only).
// Nothing is drawn on a screen.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        /// <summary>
        /// Setting aspect is ignored, so it always follows the pixel size, unlike Unity, where
        /// setting it overrides the ratio.
        /// </summary>
        public float aspect { get => (float)pixelWidth / pixelHeight; set { } }
        /// <summary>
        /// This matrix is never derived from the field of view, size or clip planes, unlike Unity.
        /// </summary>
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects())
                {
                    if (go.m_tag != "MainCamera" || !go.activeInHierarchy) continue;
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float HalfHeight(float z) => orthographic ? orthographicSize : Math.Abs(z) * (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float hh = HalfHeight(p.z), hw = hh * aspect;
            var local = new Vector3((p.x / pixelWidth - 0.5f) * 2 * hw, (p.y / pixelHeight - 0.5f) * 2 * hh, p.z);
            return transform.position + transform.rotation * local;
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
            var far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }

        /// <summary>Renders into targetTexture: composes the RawImages and Images of the canvases that this
        /// camera renders (Canvas.worldCamera) at their rects; nothing else is drawn.</summary>
        public void Render() => Compositor.Render(this);
    }

    /// <summary>Stand-in only: draws canvases' images into a camera's RenderTexture.</summary>
    internal static class Compositor
    {
        /// <summary>Cameras with a target render each frame (before end-of-frame coroutines).</summary>
        internal static void RenderTargets()
        {
            foreach (var o in Engine.FindObjectsOfType(typeof(Camera)))
            {
                var c = (Camera)o;
                if (c.enabled && c.targetTexture != null) Render(c);
            }
        }

        static object Get(object o, string member)
        {
            var t = o.GetType();
            var p = t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (p != null) return p.GetValue(o);
            var f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return f?.GetValue(o);
        }

        internal static void Render(Camera cam)
        {
            var target = cam.targetTexture;
            if (target == null) return;
            var px = target.Pixels;
            Color32 bg = cam.backgroundColor;
            // Skybox clears with the solid background color, since no skybox is drawn, unlike
            // Unity; Depth and Nothing leave the old pixels.
            if (cam.clearFlags == CameraClearFlags.SolidColor || cam.clearFlags == CameraClearFlags.Skybox)
                for (int i = 0; i < px.Length; i++) px[i] = bg;
            // The canvases whose worldCamera is this camera; for an offscreen camera without one, the offscreen canvases.
            var canvases = new List<RectTransform>();
            var tagged = new List<RectTransform>();
            foreach (var go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var comp in go.components)
                {
                    if (comp.destroyed || comp.GetType().FullName != "UnityEngine.Canvas") continue;
                    if (!(comp is Behaviour b) || !b.enabled) continue;
                    if (!(go.m_transform is RectTransform canvasRt)) continue;
                    var wc = Get(comp, "worldCamera") as Camera;
                    if (ReferenceEquals(wc, cam)) canvases.Add(canvasRt);
                    else if (wc == null && go.m_tag == "OffscreenCanvas") tagged.Add(canvasRt);
                }
            }
            if (canvases.Count == 0 && cam.gameObject.m_tag == "OffscreenCamera") canvases = tagged;
            // The engine sizes a camera's canvas to its target each frame; the target may have been set after the canvas got its camera.
            foreach (var canvasRt in canvases) canvasRt.GetComponent<Canvas>()?.Drive();
            foreach (var canvasRt in canvases) DrawTree(canvasRt, canvasRt, target);
        }

        static void DrawTree(RectTransform canvas, Transform t, RenderTexture target)
        {
            var go = t.gameObject;
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components)
            {
                if (c.destroyed || !(c is Behaviour b) || !b.enabled) continue;
                string n = c.GetType().FullName;
                bool raw = IsA(c.GetType(), "UnityEngine.UI.RawImage"), img = IsA(c.GetType(), "UnityEngine.UI.Image");
                if (!raw && !img) continue;
                Texture tex; Rect uv;
                if (raw)
                {
                    tex = Get(c, "texture") as Texture;
                    var u = Get(c, "uvRect");
                    uv = u is Rect r ? r : new Rect(0, 0, 1, 1);
                }
                else
                {
                    var sp = Get(c, "sprite") as Sprite;
                    tex = sp?.texture;
                    if (sp != null && tex != null && tex.width > 0 && tex.height > 0)
                        uv = new Rect(sp.rect.x / tex.width, sp.rect.y / tex.height, sp.rect.width / tex.width, sp.rect.height / tex.height);
                    else uv = new Rect(0, 0, 1, 1);
                }
                var colObj = Get(c, "color");
                Color tint = colObj is Color cc ? cc : Color.white;
                if (t is RectTransform rt) Draw(canvas, rt, tex, uv, tint, target);
            }
            foreach (var ch in t.children.ToArray()) DrawTree(canvas, ch, target);
        }

        static bool IsA(Type t, string fullName)
        {
            for (; t != null; t = t.BaseType) if (t.FullName == fullName) return true;
            return false;
        }

        static void Draw(RectTransform canvas, RectTransform rt, Texture tex, Rect uv, Color tint, RenderTexture target)
        {
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            var cr = canvas.rect;
            Vector2 a = (Vector2)canvas.InverseTransformPoint(corners[0]) - cr.min;
            Vector2 b = (Vector2)canvas.InverseTransformPoint(corners[2]) - cr.min;
            if (cr.width <= 0 || cr.height <= 0) return;
            float sx = target.width / cr.width, sy = target.height / cr.height;
            int x0 = (int)Math.Round(Math.Min(a.x, b.x) * sx), x1 = (int)Math.Round(Math.Max(a.x, b.x) * sx);
            int y0 = (int)Math.Round(Math.Min(a.y, b.y) * sy), y1 = (int)Math.Round(Math.Max(a.y, b.y) * sy);
            if (x1 <= x0 || y1 <= y0) return;
            var dst = target.Pixels;
            Color32[] src = null; int tw = 0, th = 0;
            if (tex != null && tex.m_pixels != null && tex.width > 0 && tex.height > 0) { src = tex.m_pixels; tw = tex.width; th = tex.height; }
            for (int y = Math.Max(0, y0); y < Math.Min(target.height, y1); y++)
            {
                float v = uv.y + uv.height * ((y - y0 + 0.5f) / (y1 - y0));
                for (int x = Math.Max(0, x0); x < Math.Min(target.width, x1); x++)
                {
                    Color c = tint;
                    if (src != null)
                    {
                        float u = uv.x + uv.width * ((x - x0 + 0.5f) / (x1 - x0));
                        int ix = (int)Math.Floor(u * tw), iy = (int)Math.Floor(v * th);
                        ix = ((ix % tw) + tw) % tw; iy = ((iy % th) + th) % th;
                        c = (Color)src[iy * tw + ix] * tint;
                    }
                    if (c.a >= 0.999f) { dst[y * target.width + x] = c; continue; }
                    if (c.a <= 0) continue;
                    Color d = dst[y * target.width + x];
                    float oa = c.a + d.a * (1 - c.a);
                    var o = new Color((c.r * c.a + d.r * d.a * (1 - c.a)) / oa, (c.g * c.a + d.g * d.a * (1 - c.a)) / oa, (c.b * c.a + d.b * d.a * (1 - c.a)) / oa, oa);
                    dst[y * target.width + x] = o;
                }
            }
        }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public LightType type { get; set; } = LightType.Directional;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Rendering.AmbientMode ambientMode { get; set; } = Rendering.AmbientMode.Skybox;
    }

    public class Renderer : Component
    {
        internal Material m_shared;
        [NonSerialized] internal Material m_material;
        bool m_enabled = true;
        public bool enabled { get => m_enabled; set => m_enabled = value; }
        /// <summary>This renderer's own material: a copy of the shared one made on first use.</summary>
        public Material material
        {
            get
            {
                if (m_material == null) m_material = m_shared != null ? new Material(m_shared) { name = m_shared.name + " (Instance)" } : new Material((Shader)null) { name = "Default-Material (Instance)" };
                return m_material;
            }
            set { m_material = value; m_shared = value; }
        }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get => m_mesh ?? (m_mesh = new Mesh()); set => m_mesh = value; }
    }

    /// <summary>Keeps the arrays it is given; computes nothing but bounds.</summary>
    public sealed class Mesh : Object
    {
        public Mesh() { }
        /// <summary>
        /// The getters hand back the stored arrays, so editing one in place changes the mesh,
        /// unlike Unity, where these getters return copies.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Bounds bounds { get; set; }
        /// <summary>
        /// Normals become all zero vectors rather than being computed from the triangles, unlike
        /// Unity.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            Vector3 mn = vertices[0], mx = vertices[0];
            foreach (var v in vertices) { mn = Vector3.Min(mn, v); mx = Vector3.Max(mx, v); }
            bounds = new Bounds((mn + mx) * 0.5f, mx - mn);
        }
        internal override Object CloneAsset()
        {
            var m = (Mesh)ShallowCopy();
            m.vertices = (Vector3[])vertices.Clone(); m.triangles = (int[])triangles.Clone(); m.uv = (Vector2[])uv.Clone(); m.colors = (Color[])colors.Clone();
            return m;
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// A new shader is made for any name, so this never returns null, unlike Unity, which gives
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { m_name = name };
    }

    /// <summary>Display state only; color and the values set are kept and read back.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; m_name = source.m_name;
            foreach (var kv in source.props) props[kv.Key] = kv.Value;
            foreach (var k in source.keywords) keywords.Add(k);
            renderQueue = source.renderQueue;
        }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public int renderQueue { get; set; } = 2000;
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
        public void SetFloat(string name, float value) => props[name] = value;
        public void SetInt(string name, int value) => props[name] = value;
        public void EnableKeyword(string k) => keywords.Add(k);
        public void DisableKeyword(string k) => keywords.Remove(k);
        /// <summary>
        /// Always true and nothing is activated, unlike Unity, which sets up the shader pass for
        /// drawing.
        /// </summary>
        public bool SetPass(int pass) => true;
        internal override Object CloneAsset() => new Material(this);
    }

    /// <summary>Immediate-mode drawing: no effect.</summary>
    public static class GL
    {
        public const int LINES = 1;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadProjectionMatrix(Matrix4x4 mat) { }
        /// <summary>
        /// The matrix comes back unchanged, unlike Unity, which adjusts it for the graphics API.
        /// </summary>
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) => proj;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex(Vector3 v) { }
        public static void Color(Color c) { }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of the camera's view volume, normals pointing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            var t = camera.transform;
            Vector3 p = t.position, r = t.right, u = t.up, f = t.forward;
            float near = camera.nearClipPlane, far = camera.farClipPlane;
            var planes = new Plane[6];
            if (camera.orthographic)
            {
                float hh = camera.orthographicSize, hw = hh * camera.aspect;
                planes[0] = new Plane(r, p - r * hw);
                planes[1] = new Plane(-r, p + r * hw);
                planes[2] = new Plane(u, p - u * hh);
                planes[3] = new Plane(-u, p + u * hh);
            }
            else
            {
                float th = (float)Math.Tan(camera.fieldOfView * Math.PI / 360.0), tw = th * camera.aspect;
                Vector3 dl = f - r * tw, dr = f + r * tw, db = f - u * th, dt = f + u * th;
                planes[0] = Inward(Vector3.Cross(u, dl), p, f);
                planes[1] = Inward(Vector3.Cross(dr, u), p, f);
                planes[2] = Inward(Vector3.Cross(db, r), p, f);
                planes[3] = Inward(Vector3.Cross(r, dt), p, f);
            }
            planes[4] = new Plane(f, p + f * near);
            planes[5] = new Plane(-f, p + f * far);
            return planes;
        }

        static Plane Inward(Vector3 n, Vector3 p, Vector3 f)
        {
            if (Vector3.Dot(n, f) < 0) n = -n;
            return new Plane(n, p);
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var pl in planes)
            {
                var n = pl.normal;
                var pv = new Vector3(n.x >= 0 ? bounds.max.x : bounds.min.x, n.y >= 0 ? bounds.max.y : bounds.min.y, n.z >= 0 ? bounds.max.z : bounds.min.z);
                if (Vector3.Dot(n, pv) + pl.distance < 0) return false;
            }
            return true;
        }
    }

    /// <summary>Plays from creation (playOnAwake) and ends after its duration unless it loops.</summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float startLifetime = 0.5f;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;

        public ParticleSystem() { playing = playOnAwake; startedAt = Time.time; }

        float Elapsed => Time.time - startedAt;
        public bool isPlaying => playing && (loop || Elapsed < duration);
        public void Play() { playing = true; startedAt = Time.time; stoppedAt = -1; }
        public void Play(bool withChildren) => Play();
        public void Stop() { if (playing) { stoppedAt = Time.time; } playing = false; }
        public void Stop(bool withChildren) => Stop();
        [NonSerialized] float stoppedAt = -1;
        /// <summary>
        /// No particles exist, so liveness is estimated from timings: the duration plus one
        /// startLifetime after start, or one startLifetime after a stop, unlike Unity, which checks
        /// for live particles.
        /// </summary>
        public bool IsAlive() => isPlaying || (!loop && playing && Elapsed < duration + startLifetime) || (stoppedAt >= 0 && Time.time - stoppedAt < startLifetime);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) => parameters[name] = true;
        /// <summary>
        /// Playing a state does nothing and no state machine runs; triggers are only stored, unlike
        /// Unity.
        /// </summary>
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    /// <summary>A sound asset: a name and a length; no samples.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    /// <summary>Keeps its state (clip, playing, volume, loop); plays nothing.</summary>
    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() { playing = true; startedAt = Time.time; }
        /// <summary>
        /// The delay is ignored and the sound counts as playing at once, unlike Unity.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) => Play();
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        /// <summary>
        /// The start time is not moved, so time spent paused still counts against the clip length,
        /// unlike Unity, which resumes where it paused.
        /// </summary>
        public void UnPause() { playing = clip != null; }
    }
}
