using UnityEngine;

namespace ZenmeVo
{
	/// <summary>
	/// カメラ画像の拡大縮小
	/// Scales a pixel buffer into another of a given size (rows bottom-up, as textures hold
	/// them).
	/// </summary>
	public static class WebCamTextureScale
	{
		/// <summary>
		/// Scales src (srcWidth x srcHeight) into the preallocated dst (dstWidth x dstHeight):
		/// bilinear when useBilinear is set, else nearest neighbour.
		/// </summary>
		public static void ThreadedScale(Color32[] src, int srcWidth, int srcHeight, Color32[] dst, int dstWidth, int dstHeight, bool useBilinear)
		{
			if (srcWidth <= 0 || srcHeight <= 0 || dstWidth <= 0 || dstHeight <= 0)
			{
				return;
			}
			var ratioX = (float)srcWidth / dstWidth;
			var ratioY = (float)srcHeight / dstHeight;
			for (var y = 0; y < dstHeight; y++)
			{
				var row = y * dstWidth;
				for (var x = 0; x < dstWidth; x++)
				{
					if (useBilinear)
					{
						dst[row + x] = Bilinear(src, srcWidth, srcHeight, (x + 0.5f) * ratioX - 0.5f, (y + 0.5f) * ratioY - 0.5f);
					}
					else
					{
						var sx = Mathf.Min((int)(x * ratioX), srcWidth - 1);
						var sy = Mathf.Min((int)(y * ratioY), srcHeight - 1);
						dst[row + x] = src[sy * srcWidth + sx];
					}
				}
			}
		}

		private static Color32 Bilinear(Color32[] src, int width, int height, float fx, float fy)
		{
			fx = Mathf.Clamp(fx, 0f, width - 1);
			fy = Mathf.Clamp(fy, 0f, height - 1);
			var x0 = (int)fx;
			var y0 = (int)fy;
			var x1 = Mathf.Min(x0 + 1, width - 1);
			var y1 = Mathf.Min(y0 + 1, height - 1);
			var tx = fx - x0;
			var ty = fy - y0;
			var c00 = src[y0 * width + x0];
			var c10 = src[y0 * width + x1];
			var c01 = src[y1 * width + x0];
			var c11 = src[y1 * width + x1];
			return new Color32(
				Mix(c00.r, c10.r, c01.r, c11.r, tx, ty),
				Mix(c00.g, c10.g, c01.g, c11.g, tx, ty),
				Mix(c00.b, c10.b, c01.b, c11.b, tx, ty),
				Mix(c00.a, c10.a, c01.a, c11.a, tx, ty));
		}

		private static byte Mix(byte v00, byte v10, byte v01, byte v11, float tx, float ty)
		{
			var bottom = v00 + (v10 - v00) * tx;
			var top = v01 + (v11 - v01) * tx;
			return (byte)Mathf.Clamp(Mathf.RoundToInt(bottom + (top - bottom) * ty), 0, 255);
		}
	}
}
