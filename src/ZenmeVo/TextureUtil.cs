/*
 * Static helpers for Unity textures and UI images: creating uncompressed textures without mipmaps,
 * alpha-blending one texture onto another pixel by pixel, filling, cropping textures or raw
 * Color32 arrays, reading a RenderTexture back to the CPU, saving PNGs, and sizing RawImage or
 * Image rect transforms. The crop and render-texture helpers build their results through Create
 * and call Apply, so the returned textures already carry their pixels to the GPU. DrawTexture and
 * Fill only change the CPU-side pixels and leave Apply to the caller.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace ZenmeVo
{
	public class TextureUtil
	{
		public static Texture2D Create(int width = 2, int height = 2, TextureFormat format = TextureFormat.ARGB32)
		{
			var tx = new Texture2D(width, height, format, false);
			return tx;
		}

		/// <summary>
		/// Alpha-blends a w×h block from `from`, starting at (fsx, fsy), onto `to` at (tsx, tsy).
		/// Each destination pixel moves toward the source colour by the source alpha, so alpha 0
		/// keeps the destination and alpha 1 replaces it. Copying stops at whichever texture edge
		/// comes first, and a negative size does nothing.
		/// </summary>
		public static void DrawTexture(Texture2D to, Texture2D from, int tsx, int tsy, int fsx, int fsy, int w, int h)
		{
			if (to == null || from == null) return;

			if (w < 0 || h < 0) return;

			for (int x = 0; x < w; x++)
			{
				int x2 = fsx + x;
				// Stop once an index reaches width or height, since GetPixel and SetPixel would
				// otherwise clamp or wrap it by the texture's wrap mode.
				if (from.width <= x2) break;
				int x3 = tsx + x;
				if (to.width <= x3) break;
				for (int y = 0; y < h; y++)
				{
					int y2 = fsy + y;
					if (from.height <= y2) break;
					int y3 = tsy + y;
					if (to.height <= y3) break;
					var col = from.GetPixel(x2, y2);
					var col2 = Color.Lerp(to.GetPixel(x3, y3), from.GetPixel(x2, y2), col.a);
					to.SetPixel(x3, y3, col2);
				}
			}
		}

		/// <summary>
		/// Draws the whole source texture. Because w and h are the source's full size, a nonzero
		/// fsx or fsy trims the block at the source's far edge.
		/// </summary>
		public static void DrawTexture(Texture2D to, Texture2D from, int tsx, int tsy, int fsx = 0, int fsy = 0)
		{
			DrawTexture(to, from, tsx, tsy, fsx, fsy, from.width, from.height);
		}

		public static void Fill(Texture2D tex, Color c)
		{
			// Each Color is converted to Color32 as it is stored, so the array keeps the texture's
			// pixel count and is written back in one call.
			var cs = tex.GetPixels32();
			for (var i = 0; i < cs.Length; i++)
			{
				cs[i] = c;
			}
			tex.SetPixels32(cs);
		}

		public static void SaveToPngFile(Texture2D tx, string path)
		{
			byte[] bytes = tx.EncodeToPNG();
			System.IO.File.WriteAllBytes(path, bytes);
		}

		public static Sprite ToSprite(Texture2D tex, float pivotX = 0.5f, float pivotY = 0.5f, float ppu = 100.0f)
		{
			if (tex == null) return null;
			return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(pivotX, pivotY), ppu);
		}

		public static Texture2D Crop(Texture2D tex, int x, int y, int w, int h)
		{
			// GetPixels reads the w×h block whose lower-left corner is (x, y). The new texture
			// gets Create's default ARGB32 format.
			var pxls = tex.GetPixels(x, y, w, h);

			var tx = Create(w, h);
			tx.SetPixels(pxls);
			tx.Apply();

			return tx;
		}

		/// <summary>
		/// Copies an rw×rh rectangle out of a row-major pixel array whose rows are pxlsWidth long.
		/// For example, with pxlsWidth 10, rx 2 and ry 1, the first output pixel comes from index 2
		/// + 1*10 = 12.
		/// </summary>
		public static Color32[] Crop(Color32[] pxls, int pxlsWidth, int pxlsHeight, int rx, int ry, int rw, int rh)
		{
			var colors = new Color32[rw * rh];

			var clampWidth = rw;
			var clampHeight = rh;
			for (var y = 0; y < clampHeight; y++)
			{
				for (var x = 0; x < clampWidth; x++)
				{
					colors[x + y * clampWidth] = pxls[(x + rx) + (y + ry) * pxlsWidth];
				}
			}

			return colors;
		}

		/// <summary>
		/// Does the same copy as the overload above, but writes into a caller-supplied dst, which
		/// must hold at least rw*rh entries, so one buffer can be reused across crops.
		/// </summary>
		public static void Crop(Color32[] src, int srcW, int srcH, Color32[] dst, int rx, int ry, int rw, int rh)
		{
			var clampWidth = rw;
			var clampHeight = rh;
			for (var y = 0; y < clampHeight; y++)
			{
				for (var x = 0; x < clampWidth; x++)
				{
					dst[x + y * clampWidth] = src[(x + rx) + (y + ry) * srcW];
				}
			}
		}

		public static Texture2D CropToTexture(Color32[] pxls, int aw, int ah, int sx, int sy, int sw, int sh)
		{
			var px = Crop(pxls, aw, ah, sx, sy, sw, sh);

			var tx = Create(sw, sh);
			tx.SetPixels32(px);
			tx.Apply();

			return tx;
		}

		/// <summary>
		/// A negative width or height takes the render texture's own size. ReadPixels copies from
		/// whichever RenderTexture is active, so rt is made active for the read and the previous
		/// target is restored afterwards. Point filtering keeps the copied pixels unsmoothed when
		/// the texture is drawn scaled.
		/// </summary>
		public static Texture2D RenderTextureToTexture2d(RenderTexture rt, int width = -1, int height = -1, TextureFormat format = TextureFormat.ARGB32)
		{
			if (width < 0) width = rt.width;
			if (height < 0) height = rt.height;
			var tx = Create(width, height, format);
			tx.filterMode = FilterMode.Point;

			var act = RenderTexture.active;
			RenderTexture.active = rt;
			tx.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
			tx.Apply();
			RenderTexture.active = act;

			return tx;
		}


		public static void ResizeToTextureSize(RawImage image)
		{
			var rect = image.rectTransform;
			rect.sizeDelta = new Vector2(image.texture.width, image.texture.height);
		}

		public static void Resize(RawImage image, int width, int height)
		{
			var rect = image.rectTransform;
			rect.sizeDelta = new Vector2(width, height);
		}

		public static void ResizeToTextureSize(Image image)
		{
			var rect = image.rectTransform;
			rect.sizeDelta = new Vector2(image.sprite.rect.width, image.sprite.rect.height);
		}

		public static void ResizeToSameRatioByMax(RawImage image, int max)
		{
			var rect = image.rectTransform;
			rect.sizeDelta = Util.CalcSameRatioSizeByMax(image.texture.width, image.texture.height, max);
		}

		public static void ResizeToSameRatioByMax(Image image, int max)
		{
			var rect = image.rectTransform;
			rect.sizeDelta = Util.CalcSameRatioSizeByMax(image.sprite.rect.width, image.sprite.rect.height, max);
		}

		/// <summary>
		/// Returns null when the RawImage shows something other than a Texture2D, such as a
		/// RenderTexture.
		/// </summary>
		public static Color32[] GetPixels32(RawImage image)
		{
			var tx = image.texture as Texture2D;
			if (tx == null) return null;
			return tx.GetPixels32();
		}

		/// <summary>
		/// Does nothing for a texture that is not a Texture2D. Otherwise it uploads the new pixels
		/// with Apply so the image shows them.
		/// </summary>
		public static void SetPixels32(RawImage image, Color32[] colors)
		{
			var tx = image.texture as Texture2D;
			if (tx == null) return;
			tx.SetPixels32(colors);
			tx.Apply();
		}

	}
}
