/*
 * Prepares a camera frame for QR reading and checks whether it holds importable stage data. Set
 * the original size before the pixels, since Set rejects arrays whose length is not OriginalW *
 * OriginalH. Then set the scale size, then the crop, which may be derived from the scale size.
 * Adjust crops the original into a reused buffer and scales that into another. Test reads a QR
 * string from the result and tries to decode it. When the original size already equals the scale
 * size, the original pixels are used unchanged.
 */
using UnityEngine;

namespace ZenmeVo
{
	public class QrStageImageImporter
	{
		public int OriginalW { get; private set; }

		public int OriginalH { get; private set; }

		public int CropX { get; private set; }
		public int CropY { get; private set; }
		public int CropW { get; private set; }
		public int CropH { get; private set; }
		
		public int ScaleW { get; private set; }
		public int ScaleH { get; private set; }

		private Color32[] originalPixels;

		private Color32[] croppedPixels;

		private Color32[] scalePixels;

		private Texture2D texture;

		private bool canImport;

		private QrStageData qrStageData = new QrStageData();

		public void Set(Color32[] pixels)
		{
			if(Util.IsNullOrEmpty(pixels))
			{
				originalPixels = null;
				return;
			}

			if(OriginalW * OriginalH != pixels.Length)
			{
				originalPixels = null;
				return;
			}

			originalPixels = pixels;
		}

		public void SetOriginalSize(int w, int h)
		{
			OriginalW = w;
			OriginalH = h;
		}

		/// <summary>
		/// Shrinks the shorter side by offset before fitting; for example, 640×480 with offset 40
		/// becomes 640×440. The crop size then comes from Util.CalcInscribedSize applied to the
		/// scale size and this reduced size.
		/// </summary>
		public void SetCrop(int offset = 0)
		{
			Vector2 originalSize = new Vector2(OriginalW, OriginalH);
			if(offset != 0)
			{
				if(originalSize.x < originalSize.y)
				{
					originalSize.x -= offset;
				}
				else
				{
					originalSize.y -= offset;
				}
			}
			var calcSize = Util.CalcInscribedSize(new Vector2(ScaleW, ScaleH), originalSize);
			SetCrop(Mathf.RoundToInt(calcSize.x), Mathf.RoundToInt(calcSize.y));
		}

		public void SetCrop(int w, int h)
		{
			if(OriginalW == 0 || OriginalH == 0)
			{
				return;
			}

			// Centers the crop, halving the difference with integer division before rounding, so a
			// difference of 161 gives 80. Nothing happens until the original size is set.
			int x = Mathf.RoundToInt((OriginalW - w) / 2);
			int y = Mathf.RoundToInt((OriginalH - h) / 2);
			SetCrop(x, y, w, h);
		}

        public void SetCrop(int x, int y, int w, int h)
        {
            CropX = x;
            CropY = y;
            CropW = w;
            CropH = h;

			// Buffers are reallocated only when the pixel count changes, so frames of the same
			// size reuse them. A non-positive size clears the buffer, which makes CanCrop false.
			if(0 < w && 0 < h)
			{
				if(croppedPixels == null)
				{
					croppedPixels = new Color32[w * h];
				}
				else if(croppedPixels.Length != w * h)
				{
					croppedPixels = new Color32[w * h];
				}
			}
			else
			{
				croppedPixels = null;
			}
		}

		public void SetScaleSize(int w, int h)
		{
			ScaleW = w;
			ScaleH = h;
			
			if(0 < w && 0 < h)
			{
				if(scalePixels == null)
				{
					scalePixels = new Color32[w * h];
				}
				else if(scalePixels.Length != w * h)
				{
					scalePixels = new Color32[w * h];
				}
			}
			else
			{
				scalePixels = null;
			}
		}

		public bool ShouldAdjust()
		{
			if(OriginalW == ScaleW && OriginalH == ScaleH)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 切り取っていいかどうかです。
		/// </summary>
		public bool ShouldCrop()
		{
			return true;
		}

		/// <summary>
		/// 切り取り先のデータが用意されているかどうかです。
		/// </summary>
		public bool CanCrop()
		{
			if(croppedPixels == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 縮小、最大化していいかどうかです。
		/// </summary>
		public bool ShouldScale()
		{
			return true;
		}

		/// <summary>
		/// 縮小、最大化先のデータが用意されているかどうかです。
		/// </summary>
		public bool CanScale()
		{
			if(scalePixels == null)
			{
				return false;
			}

			return true;
		}

		public void Adjust()
		{
			if(!ShouldAdjust())
			{
				return;
			}

			if(ShouldCrop())
			{
				if(CanCrop())
				{
					TextureUtil.Crop(
						originalPixels, OriginalW, OriginalH,
						croppedPixels, CropX, CropY, CropW, CropH);
				}
				else
				{
					// Without a crop buffer the scale step is skipped as well, because scaling
					// reads from the cropped pixels.
					return;
				}
			}

			if(ShouldScale())
			{
				if(CanScale())
				{
					WebCamTextureScale.ThreadedScale(
						croppedPixels, CropW, CropH,
						scalePixels, ScaleW, ScaleH, false);
				}
			}
		}

		public Color32[] GetFormalPixels()
		{
			if(ShouldAdjust())
			{
				return scalePixels;
			}

			return originalPixels;
		}

		private int GetFormalWidth()
		{
			if(ShouldAdjust())
			{
				return ScaleW;
			}

			return OriginalW;
		}

		private int GetFormalHeight()
		{
			if(ShouldAdjust())
			{
				return ScaleH;
			}

			return OriginalH;
		}

		public void Test()
		{
			canImport = false;

			Color32[] pixels = GetFormalPixels();
			int w = GetFormalWidth();
			int h = GetFormalHeight();

			// canImport was reset above, so any failure below leaves it false.
			var base64Str = QRCodeReader.ReadString(pixels, w, h, false);
			if(base64Str == null)
			{
				return;
			}

			// Base64 or decryption errors are swallowed and count as not importable.
			try {
				if(qrStageData.ImportFromBase64(base64Str))
				{
					canImport = true;
					return;
				}
			}
			catch { }
		}

		public bool CanImport()
		{
			return canImport;
		}

        public Texture2D GetTexture()
        {
            if(texture == null)
            {
                // Created once at the scale size and reused. Without adjustment the original size
                // equals the scale size, so the pixel count still matches.
                texture = TextureUtil.Create(ScaleW, ScaleH, TextureFormat.ARGB32);
            }
            var formalPixels = GetFormalPixels();
			texture.SetPixels32(formalPixels);
            texture.Apply();
            return texture;
		}
	}
}
