/*
 * Draws QR codes into Unity textures. ZXing encodes the text into a BitMatrix of the requested
 * size, which is turned into black and white Color32 pixels and written into a Texture2D with
 * SetPixels32 and Apply. Byte data is Base64-encoded first, which matches
 * QRCodeReader.ReadByteArray.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;

namespace ZenmeVo
{
    public class QRCodeWriter
    {
        public const int QrSize = 512;
        
        public QRCodeWriter() { }
        
        public static void WriteToImage(byte[] data, RawImage image)
        {
            WriteToImage(Convert.ToBase64String(data), image, QrSize);
        }

        public static void WriteToImage(string s, RawImage image, int size = QrSize)
        {
            // A texture is created only when the image has none. An existing texture is reused at
            // its own size, ignoring size, and it must be a Texture2D for the cast below.
            if (image.texture == null)
            {
                var tex = TextureUtil.Create(size, size, TextureFormat.RGBA32);
                image.texture = tex;
            }
            WriteToTexture(s, (Texture2D)image.texture);
        }

        public static void WriteToTexture(string s, Texture2D tex)
        {
            // SetPixels32 needs one colour per texture pixel, so the code is rendered at the
            // texture's own width and height.
            var color = RenderQr(s, tex.width, tex.height);
            tex.SetPixels32(color);
            tex.Apply();
        }

        public static Texture2D CreateTexture(string s, int size = QrSize)
        {
            var tex = TextureUtil.Create(size, size, TextureFormat.RGBA32);
            WriteToTexture(s, tex);
            return tex;
        }

        //QRコードを描画する
        //戻り値のColor32配列をTextureに流す感じすれば使える
        //Textureのメソッド「SetPixels32」を使うと良いだぜ
        //Applyと同時にかけちゃったほうが効率が良いかもしれん
        public static Color32[] RenderQr(string s, int width, int height)
        {
            BarcodeWriterGeneric<Color32> writer = new BarcodeWriterGeneric<Color32>();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options.Width = width;
            writer.Options.Height = height;
            // Margin sets ZXing's blank border around the code.
            writer.Options.Margin = 1;

            var bitMatrix = writer.Encode(s);
            return RenderQr(bitMatrix);
        }

        public static Color32[] RenderQr(BitMatrix matrix)
        {
            Color32[] color = new Color32[matrix.Width * matrix.Height];

            int mh = matrix.Height - 1;
            Color fcolor = Color.black;
            Color bcolor = Color.white;
            Color32 fcolor32 = fcolor;
            Color32 bcolor32 = bcolor;

            for (int i = 0; i < matrix.Height; ++i)
            {
                // Unity texture pixel arrays start at the bottom row, so matrix row mh - i fills
                // output row i to keep the code upright.
                var bitArray = matrix.getRow(mh - i, null);
                var list = bitArray.Array;

                for (int j = 0; j < list.Length; ++j)
                {
                    for (int k = 0; k < 32; ++k)
                    {
                        // Each int in the row holds 32 columns, with bit k of word j being column
                        // j*32+k. For width 100, the last word covers columns 96 to 127, and this
                        // break skips columns 100 and up.
                        if (j * 32 + k >= matrix.Width)
                        {
                            break;
                        }

                        int value = (list[j] >> k) & 0x1;
                        if (value == 1)
                        {
                            color[matrix.Width * i + j * 32 + k] = new Color32(fcolor32.r, fcolor32.g, fcolor32.b, fcolor32.a);
                        }
                        else
                        {
                            color[matrix.Width * i + j * 32 + k] = new Color32(bcolor32.r, bcolor32.g, bcolor32.b, bcolor32.a);
                        }
                    }
                }
            }

            return color;
        }
    }
}
