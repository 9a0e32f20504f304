using UnityEngine;

namespace ZenmeVo
{
	/// <summary>
	/// テクスチャの拡大縮小
	/// </summary>
	public static class TextureScale
	{
		/// <summary>
		/// Rescales tex in place to newWidth x newHeight by nearest neighbour; the texture takes
		/// the new size.
		/// </summary>
		public static void Point(Texture2D tex, int newWidth, int newHeight)
		{
			var src = tex.GetPixels32();
			var dst = new Color32[newWidth * newHeight];
			WebCamTextureScale.ThreadedScale(src, tex.width, tex.height, dst, newWidth, newHeight, false);
			tex.Resize(newWidth, newHeight);
			tex.SetPixels32(dst);
			tex.Apply();
		}
	}
}
