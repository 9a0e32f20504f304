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

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width; m_height = height; format = textureFormat;
            m_pixels = new Color32[Math.Max(0, width * height)];
            // A new texture is not blank in the engine either; fill white so a placeholder shows.
            for (int i = 0; i < m_pixels.Length; i++) m_pixels[i] = new Color32(255, 255, 255, 255);
        }

        public Color32[] GetPixels32() => (Color32[])Pixels.Clone();
        public void SetPixels32(Color32[] colors) => SetPixels32(colors, 0);
        public void SetPixels32(Color32[] colors, int miplevel)
        {
            if (colors.Length != m_width * m_height) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, Pixels, colors.Length);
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
        public Color GetPixel(int x, int y) => m_width == 0 || m_height == 0 ? Color.clear : (Color)Pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            Pixels[y * m_width + x] = color;
        }
        public void Apply() { }
        public bool Resize(int width, int height)
        {
            m_width = width; m_height = height; m_pixels = new Color32[width * height];
            return true;
        }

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
        public static bool LoadImage(this Texture2D tex, byte[] data) => tex.Decode(data);
    }

    /// <summary>A render target holding pixels; a camera rendering a canvas composes its images into it.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public void Release() { m_pixels = null; }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_texture;
        Rect m_rect;
        internal Vector4 m_border;
        /// <summary>The Resources path it was loaded from (the UI stand-in matches `click` text against it).</summary>
        internal string resourcePath;

        Sprite() { }

        public Texture2D texture => m_texture;
        public Rect rect => m_rect;
        public Vector4 border => m_border;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null) throw new ArgumentException("texture is null");
            return new Sprite
            {
                m_texture = texture, m_rect = rect, m_border = border, m_name = texture.name,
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

        public WebCamTexture(string deviceName) : this(deviceName, 640, 480, 30) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName; this.requestedWidth = requestedWidth; this.requestedHeight = requestedHeight;
            m_width = 16; m_height = 16;
        }
        public string deviceName { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public bool isPlaying => playing;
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
        public void Stop() { playing = false; }
        public Color32[] GetPixels32() => (Color32[])Pixels.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var p = Pixels; var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = p[Index(x + i, y + j)];
            return r;
        }
    }

    public sealed class Font : Object
    {
        public Font(string name) { m_name = name; }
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
        /// <summary>The data decoded as a PNG or JPEG image; null when it is none.</summary>
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                return m_bytes != null && tex.LoadImage(m_bytes) ? tex : null;
            }
        }
        public override bool keepWaiting => false;
        public void Dispose() { }
    }
}
