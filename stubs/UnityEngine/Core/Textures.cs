// Stand-in for the engine's textures and images: Texture, Texture2D (real RGBA pixels, rows bottom-up),
// Sprite, RenderTexture, WebCamTexture (frames from the image file ZENMEVO_WEBCAM names), ImageConversion
// (real PNG encoding/decoding through StbImageSharp/StbImageWriteSharp), Font and text enums.
using System;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, BGRA32 = 14 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, DefaultHDR = 9 }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public virtual int width { get => m_width; set => m_width = value; }
        public virtual int height { get => m_height; set => m_height = value; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public int anisoLevel { get; set; }
        public float mipMapBias { get; set; }

        /// <summary>The pixel store of textures that hold pixels (Texture2D, RenderTexture, WebCamTexture).</summary>
        internal Color32[] m_pixels;

        internal Color32[] Pixels
        {
            get
            {
                if (m_pixels == null || m_pixels.Length != m_width * m_height) m_pixels = new Color32[Math.Max(0, m_width * m_height)];
                return m_pixels;
            }
        }

        internal override Object CloneAsset()
        {
            var t = (Texture)ShallowCopy();
            if (m_pixels != null) t.m_pixels = (Color32[])m_pixels.Clone();
            return t;
        }

        internal int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x %= m_width; if (x < 0) x += m_width;
                y %= m_height; if (y < 0) y += m_height;
            }
            else
            {
                x = Math.Max(0, Math.Min(m_width - 1, x));
                y = Math.Max(0, Math.Min(m_height - 1, y));
            }
            return y * m_width + x;
        }
    }

    public sealed class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }
        public int mipmapCount => 1;
        public bool isReadable => true;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width; m_height = height; format = textureFormat;
            m_pixels = new Color32[Math.Max(0, width * height)];
            // A new texture is not blank in the engine either; fill white so a placeholder shows.
            for (int i = 0; i < m_pixels.Length; i++) m_pixels[i] = new Color32(255, 255, 255, 255);
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

        public static Texture2D whiteTexture => new Texture2D(4, 4) { name = "UnityWhite" };
        public static Texture2D blackTexture { get { var t = new Texture2D(4, 4) { name = "UnityBlack" }; t.Fill(new Color32(0, 0, 0, 255)); return t; } }

        internal void Fill(Color32 c) { var p = Pixels; for (int i = 0; i < p.Length; i++) p[i] = c; }

        public Color32[] GetPixels32() => (Color32[])Pixels.Clone();
        public Color32[] GetPixels32(int miplevel) => GetPixels32();
        public void SetPixels32(Color32[] colors) => SetPixels32(colors, 0);
        public void SetPixels32(Color32[] colors, int miplevel)
        {
            if (colors.Length != m_width * m_height) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, Pixels, colors.Length);
        }
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            var p = Pixels;
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    p[(y + j) * m_width + x + i] = colors[j * blockWidth + i];
        }
        public Color[] GetPixels()
        {
            var p = Pixels; var r = new Color[p.Length];
            for (int i = 0; i < p.Length; i++) r[i] = p[i];
            return r;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || x + blockWidth > m_width || y + blockHeight > m_height) throw new ArgumentException("Texture rectangle is out of bounds");
            var p = Pixels; var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = p[(y + j) * m_width + x + i];
            return r;
        }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != m_width * m_height) throw new ArgumentException("Array size must be at least width*height");
            var p = Pixels;
            for (int i = 0; i < colors.Length; i++) p[i] = colors[i];
        }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            var p = Pixels;
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    p[(y + j) * m_width + x + i] = colors[j * blockWidth + i];
        }
        public Color GetPixel(int x, int y) => m_width == 0 || m_height == 0 ? Color.clear : (Color)Pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            Pixels[y * m_width + x] = color;
        }
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * m_width), (int)(v * m_height));
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int width, int height)
        {
            m_width = width; m_height = height; m_pixels = new Color32[width * height];
            return true;
        }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }
        public void Reinitialize(int width, int height) => Resize(width, height);

        /// <summary>Copies from RenderTexture.active (rect in its pixels) into this texture at x, y.</summary>
        public void ReadPixels(Rect source, int destX, int destY) => ReadPixels(source, destX, destY, false);
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            var src = RenderTexture.active;
            var dp = Pixels;
            if (src == null)
            {
                // The screen: nothing is drawn on it, it reads as opaque black.
                for (int j = 0; j < (int)source.height; j++)
                    for (int i = 0; i < (int)source.width; i++)
                    {
                        int dx = destX + i, dy = destY + j;
                        if (dx >= 0 && dx < m_width && dy >= 0 && dy < m_height) dp[dy * m_width + dx] = new Color32(0, 0, 0, 255);
                    }
                return;
            }
            var sp = src.Pixels;
            int sx0 = (int)source.x, sy0 = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                int sy = sy0 + j, dy = destY + j;
                if (sy < 0 || sy >= src.m_height || dy < 0 || dy >= m_height) continue;
                for (int i = 0; i < w; i++)
                {
                    int sx = sx0 + i, dx = destX + i;
                    if (sx < 0 || sx >= src.m_width || dx < 0 || dx >= m_width) continue;
                    dp[dy * m_width + dx] = sp[sy * src.m_width + sx];
                }
            }
        }

        public byte[] GetRawTextureData()
        {
            var p = Pixels; var b = new byte[p.Length * 4];
            for (int i = 0; i < p.Length; i++) { b[i * 4] = p[i].r; b[i * 4 + 1] = p[i].g; b[i * 4 + 2] = p[i].b; b[i * 4 + 3] = p[i].a; }
            return b;
        }
        public void LoadRawTextureData(byte[] data)
        {
            var p = Pixels;
            for (int i = 0; i < p.Length && i * 4 + 3 < data.Length; i++) p[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
        }

        /// <summary>Decodes PNG/JPEG bytes into pixels (rows turned bottom-up); the texture takes the image's size.</summary>
        internal bool Decode(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try
            {
                img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (img == null) return false;
            m_width = img.Width; m_height = img.Height;
            var p = new Color32[m_width * m_height];
            var d = img.Data;
            for (int y = 0; y < m_height; y++)
            {
                int srcRow = (m_height - 1 - y) * m_width * 4;
                for (int x = 0; x < m_width; x++)
                {
                    int s = srcRow + x * 4;
                    p[y * m_width + x] = new Color32(d[s], d[s + 1], d[s + 2], d[s + 3]);
                }
            }
            m_pixels = p;
            return true;
        }

        internal byte[] Encode()
        {
            var p = Pixels;
            var d = new byte[m_width * m_height * 4];
            for (int y = 0; y < m_height; y++)
            {
                int dstRow = (m_height - 1 - y) * m_width * 4;
                for (int x = 0; x < m_width; x++)
                {
                    var c = p[y * m_width + x];
                    int o = dstRow + x * 4;
                    d[o] = c.r; d[o + 1] = c.g; d[o + 2] = c.b; d[o + 3] = c.a;
                }
            }
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(d, m_width, m_height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }
    }

    /// <summary>PNG encoding and decoding (called as extension methods and as static methods).</summary>
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex) => tex.Encode();
        public static byte[] EncodeToJPG(this Texture2D tex) => tex.Encode();
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) => tex.Encode();
        public static bool LoadImage(this Texture2D tex, byte[] data) => tex.Decode(data);
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable) => tex.Decode(data);
    }

    /// <summary>A render target holding pixels; a camera rendering a canvas composes its images into it.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public bool Create() => true;
        public bool IsCreated() => true;
        public void Release() { m_pixels = null; }
        public void DiscardContents() { }
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_texture;
        Rect m_rect;
        Vector2 m_pivot;
        float m_ppu = 100;
        internal Vector4 m_border;
        /// <summary>The Resources path it was loaded from (the UI stand-in matches `click` text against it).</summary>
        internal string resourcePath;

        Sprite() { }

        public Texture2D texture => m_texture;
        public Rect rect => m_rect;
        public Rect textureRect => m_rect;
        public Vector2 pivot => m_pivot;
        public Vector4 border => m_border;
        public float pixelsPerUnit => m_ppu;
        public Bounds bounds => new Bounds(new Vector3((m_rect.width / 2 - m_pivot.x) / m_ppu, (m_rect.height / 2 - m_pivot.y) / m_ppu, 0), new Vector3(m_rect.width / m_ppu, m_rect.height / m_ppu, 0.2f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null) throw new ArgumentException("texture is null");
            return new Sprite
            {
                m_texture = texture, m_rect = rect, m_pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                m_ppu = pixelsPerUnit, m_border = border, m_name = texture.name,
            };
        }

        internal static Sprite Blank(string name)
        {
            var tex = new Texture2D(2, 2) { name = name };
            var s = Create(tex, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            s.m_name = name;
            return s;
        }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public struct WebCamDevice
    {
        internal string m_name;
        public string name => m_name;
        public bool isFrontFacing => false;
    }

    /// <summary>A camera texture serving the image file named by ZENMEVO_WEBCAM (no setting: no device).</summary>
    public sealed class WebCamTexture : Texture
    {
        static string Source => Environment.GetEnvironmentVariable("ZENMEVO_WEBCAM");
        bool playing;

        public static WebCamDevice[] devices
        {
            get
            {
                var s = Source;
                if (string.IsNullOrEmpty(s)) return new WebCamDevice[0];
                return new[] { new WebCamDevice { m_name = "Camera" } };
            }
        }

        public WebCamTexture() : this("Camera", 640, 480, 30) { }
        public WebCamTexture(string deviceName) : this(deviceName, 640, 480, 30) { }
        public WebCamTexture(int requestedWidth, int requestedHeight) : this("Camera", requestedWidth, requestedHeight, 30) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(deviceName, requestedWidth, requestedHeight, 30) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName; this.requestedWidth = requestedWidth; this.requestedHeight = requestedHeight; requestedFPS_ = requestedFPS;
            m_width = 16; m_height = 16;
        }
        float requestedFPS_;
        public string deviceName { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public float requestedFPS { get => requestedFPS_; set => requestedFPS_ = value; }
        public bool isPlaying => playing;
        public bool didUpdateThisFrame => playing;
        public int videoRotationAngle => 0;
        public bool videoVerticallyMirrored => false;

        public void Play()
        {
            var s = Source;
            if (string.IsNullOrEmpty(s) || !File.Exists(s))
            {
                EngineHost.Out.WriteLine("WebCamTexture: no camera device");
                return;
            }
            var t = new Texture2D(2, 2);
            if (!t.Decode(File.ReadAllBytes(s))) { EngineHost.Out.WriteLine("WebCamTexture: cannot read " + s); return; }
            m_width = t.m_width; m_height = t.m_height; m_pixels = t.m_pixels;
            playing = true;
        }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
        public Color32[] GetPixels32() => (Color32[])Pixels.Clone();
        public Color32[] GetPixels32(Color32[] colors) { var p = Pixels; if (colors == null || colors.Length != p.Length) return (Color32[])p.Clone(); Array.Copy(p, colors, p.Length); return colors; }
        public Color[] GetPixels()
        {
            var p = Pixels; var r = new Color[p.Length];
            for (int i = 0; i < p.Length; i++) r[i] = p[i];
            return r;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var p = Pixels; var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = p[Index(x + i, y + j)];
            return r;
        }
        public Color GetPixel(int x, int y) => Pixels[Index(x, y)];
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { m_name = name; }
        public int fontSize => 16;
        public bool dynamic => true;
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname);
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    /// <summary>No network: finishes at once with no data; a file:// address reads that local file.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_bytes;
        public WWW(string url)
        {
            this.url = url;
            if (url != null && url.StartsWith("file://") && System.IO.File.Exists(url.Substring(7))) m_bytes = System.IO.File.ReadAllBytes(url.Substring(7));
        }
        public string url { get; }
        public bool isDone => true;
        public string error => m_bytes != null ? null : "no network";
        /// <summary>The data decoded as a PNG or JPEG image; null when it is none.</summary>
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                return m_bytes != null && tex.LoadImage(m_bytes) ? tex : null;
            }
        }
        public byte[] bytes => m_bytes ?? new byte[0];
        public string text => m_bytes != null ? System.Text.Encoding.UTF8.GetString(m_bytes) : "";
        public override bool keepWaiting => false;
        public void Dispose() { }
    }
}
